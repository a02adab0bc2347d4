/*
 * Runs the main window of a talisman editor: a skill grid on top and an editable talisman list
 * below, each bound to an in-memory DataTable. A save file is read by the BinaryParser that
 * matches the chosen game version, the picked character's talismans fill _ListTable, and each edit
 * runs ValidateRow, which checks grade, slots and levels against GameData and marks the row.
 * Saving turns rows back into Talisman objects, hands them to the parser, can copy the old file
 * into a Backups folder, then writes the parser's bytes over the file. Grade and Slots are unbound
 * combo columns, so their indexes are mirrored in hidden cache columns and restored after sorts
 * and language changes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MHX_Talisman_Editor
{
    public class MainForm : Form
    {
        #region Field Declarations

        /// <summary>
        /// When true, a selection change in the list starts the delay timer, and its tick lets
        /// UpdateFilters set both filter combo boxes from the selected cell. Mirrors chkAutoFilter.
        /// </summary>
        private volatile Boolean _AutoFilter = false;
        /// <summary>
        /// Set by list edits, added or deleted rows and skill-grid clicks; cleared after a load, a
        /// save or a version change. PromptSaveCheck asks the user only while it is true.
        /// </summary>
        private Boolean _IsModified = false;
        /// <summary>
        /// Number of backup files kept after a save. The default 0 turns pruning off and keeps
        /// every file; 5 with 7 files present deletes the 2 with the oldest creation time.
        /// </summary>
        private Int32 _Backups2Keep = 0;
        /// <summary>
        /// Path of the loaded save file. A save first copies the file at this path into Backups,
        /// then overwrites it with the parser's bytes.
        /// </summary>
        private String _Filepath;
        private LanguageForm.Language _DataLanguage;
        /// <summary>
        /// Character whose talismans are shown, cast from the cmbPlayer index. It is passed to the
        /// parser for both reading and writing, and cmbPlayer falls back to it when a switch is
        /// refused.
        /// </summary>
        private BinaryParser.Character _SelectedCharacter;
        /// <summary>
        /// Owns the save bytes. Replaced on each load by the parser class for the current
        /// GameData.Version.
        /// </summary>
        private BinaryParser _BinaryParser;
        /// <summary>
        /// Talismans as last read from or written through the parser. CSV export reads this list,
        /// not the grid.
        /// </summary>
        private List<Talisman> _LoadedList;
        /// <summary>
        /// Opened once in LoadConfig and kept, so the language dialog and SaveConfig change the
        /// same object and one Save writes both.
        /// </summary>
        private Configuration _Config;
        /// <summary>
        /// Delays UpdateFilters after a list selection change; each new change stops and restarts
        /// it, so only the last selection is acted on.
        /// </summary>
        private Timer tmrTalismanListSelectionChangedDelay;

        #endregion Field Declarations

        #region Initialization

        public MainForm()
        {
            InitializeComponent();
        }

        #endregion Initialization

        #region Properties

        /// <summary>
        /// Popup that shows a skill's limits next to the skill grid. Its mouse handlers are
        /// attached in FormLoaded only when the preview is enabled in config.
        /// </summary>
        private SkillLimitDisplayForm _SkillLimitDisplayForm = new SkillLimitDisplayForm();

        private Boolean _AutoBackup = true;
        private Boolean _EnableSkillLimitPreviewWindow = true;

        /// <summary>
        /// ID of the list row last set from the skill grid or added by debug code; -1 means none.
        /// dgvList_Sorted uses it to put the current cell back on that row.
        /// </summary>
        private Int32 _SelectedID = -1;
        /// <summary>
        /// Backs dgvSkills: ten string columns and one row per row of GameData.SkillTable, holding
        /// skill names, or empty where the ID is 0.
        /// </summary>
        private DataTable _SkillTable = new DataTable();
        /// <summary>
        /// Backs dgvList. Its ID column is the primary key that Rows.Find and the grid-row lookups
        /// by ID depend on.
        /// </summary>
        private DataTable _ListTable = new DataTable();

        #endregion Properties

        #region Event Handling

        //Override so that keyboard shortcuts work even when focus is on DataGrid View!
        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ProcessCmdKey sees keys before the focused control does. Ctrl+N puts the current
            // cell in the Grade column of the grid's new row, so typing starts a new talisman.
            if (keyData == (Keys.Control | Keys.N))
            {
                dgvList.CurrentCell = dgvList.Rows[dgvList.NewRowIndex].Cells["Grade"];
                return true;
            }
            if (keyData == (Keys.Control | Keys.L))
            {
                // The shortcuts go through PerformClick so they run the same handlers as the menu
                // items.
                loadSaveDataToolStripMenuItem.PerformClick();
                return true;
            }

            if (keyData == (Keys.Control | Keys.S))
            {
                saveChangesToolStripMenuItem.PerformClick();
                return true;
            }
            if (keyData == (Keys.Control | Keys.E))
            {
                exportToCSVToolStripMenuItem.PerformClick();
                return true;
            }
            // Returning true above stops the key from reaching the grid; other keys go on as
            // usual.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void MainForm_Load(Object sender, EventArgs e)
        {
            // The title is built from the product name and version.
            Text = String.Format("{0} v{1}", ProductName, Application.ProductVersion);
            // The first GameVersion value is left out of the list, so
            // cmbVersion_SelectedIndexChanged turns combo index i back into (GameVersion)(i + 1).
            cmbVersion.Items.AddRange((from x in Enum.GetValues(typeof(GameData.GameVersion)).Cast<GameData.GameVersion>().Skip(1)
                                       select GameData.GetDescription(x)).ToArray());

            //Initialize empty datasource for DataSkills
            _SkillTable.Columns.Add("１", typeof(String));
            _SkillTable.Columns.Add("２", typeof(String));
            _SkillTable.Columns.Add("３", typeof(String));
            _SkillTable.Columns.Add("４", typeof(String));
            _SkillTable.Columns.Add("５", typeof(String));
            _SkillTable.Columns.Add("６", typeof(String));
            _SkillTable.Columns.Add("７", typeof(String));
            _SkillTable.Columns.Add("８", typeof(String));
            _SkillTable.Columns.Add("９", typeof(String));
            _SkillTable.Columns.Add("１０", typeof(String));
            // The ten columns set how many columns of GameData.SkillTable InitializeSkillTable can
            // write, since it sets cells by column index.
            dgvSkills.DataSource = _SkillTable;
            dgvSkills.RowHeadersWidth = 120;

            //Initialize columns
            for (Int32 i = 0; i < dgvSkills.Columns.Count; i++)
            {
                // Sorting stays off so each grid cell keeps the row and column of
                // GameData.SkillTable that the click and hover handlers index with.
                dgvSkills.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
                dgvSkills.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            //Initialize empty datasource for DataList
            DataColumn column;
            // AutoIncrement assigns the ID when NewRow is called, which is why callers read
            // dr["ID"] before adding the row. UpdateList and a version change restart the count at
            // 1.
            column = _ListTable.Columns.Add("ID", typeof(Int32));
            column.AutoIncrement = true;
            column.Unique = true;
            _ListTable.PrimaryKey = new DataColumn[] { column };
            // Object holds the row's Talisman; the two cache columns hold indexes into
            // GameData.Grades and GameData.Slots for the unbound combo columns.
            _ListTable.Columns.Add("Object", typeof(Talisman));
            _ListTable.Columns.Add("Grade cache", typeof(Int32));
            _ListTable.Columns.Add("Slots cache", typeof(Int32));
            _ListTable.Columns.Add("Skill 1", typeof(String));
            _ListTable.Columns.Add("Level 1", typeof(Int32));
            _ListTable.Columns.Add("Skill 2", typeof(String));
            _ListTable.Columns.Add("Level 2", typeof(Int32));
            _ListTable.Columns.Add("Message", typeof(String));
            dgvList.DataSource = _ListTable;

            //Initialize Grades column
            DataGridViewComboBoxColumn comboBoxColumn = new DataGridViewComboBoxColumn()
            {
                Name = "Grade",
                DataSource = GameData.Grades,
                SortMode = DataGridViewColumnSortMode.Programmatic,
                MinimumWidth = 90,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells
            };
            // The Grade column has no DataPropertyName, so its values live only in grid cells;
            // ValidateRow copies the chosen index into Grade cache so it can be put back later.
            dgvList.Columns.Insert(2, comboBoxColumn);

            //Initialize Slots column
            comboBoxColumn = new DataGridViewComboBoxColumn()
            {
                Name = "Slots",
                DataSource = GameData.Slots,
                SortMode = DataGridViewColumnSortMode.Programmatic,
                MinimumWidth = 60,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
            };
            // After both inserts the column order is ID, Object, Grade, Grade cache, Slots, Slots
            // cache, Skill 1, Level 1, Skill 2, Level 2, Message, so each Skill column index plus
            // 1 is its Level column.
            dgvList.Columns.Insert(4, comboBoxColumn);

            //Make existing columns uneditable and set widths
            dgvList.Columns["ID"].Visible = false;
            dgvList.Columns["Object"].Visible = false;
            dgvList.Columns["Grade cache"].Visible = false;
            dgvList.Columns["Slots cache"].Visible = false;
            dgvList.Columns["Skill 1"].Width = 90;
            // Skill names are not typed; they are filled by clicking the skill grid. Level columns
            // stay editable.
            dgvList.Columns["Skill 1"].ReadOnly = true;
            dgvList.Columns["Level 1"].Width = 70;
            dgvList.Columns["Skill 2"].Width = 90;
            dgvList.Columns["Skill 2"].ReadOnly = true;
            dgvList.Columns["Level 2"].Width = 70;
            dgvList.Columns["Message"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvList.Columns["Message"].ReadOnly = true;

            //Initialize columns to not have sortmode
            foreach (DataGridViewColumn col in dgvList.Columns)
            { col.SortMode = DataGridViewColumnSortMode.NotSortable; }

            //Load UI data, app configs and initialize controls
            BeginInvoke(new MethodInvoker(FormLoaded));
        }

        private void FormLoaded()
        {
            // LoadConfig must come first: it sets _DataLanguage, the UI culture and cmbVersion,
            // and setting cmbVersion runs cmbVersion_SelectedIndexChanged, which loads the game
            // data that the steps below read.
            LoadConfig();
            InitializeFormLabels();
            // The data language is applied before the skill table and grade labels are built,
            // because both take their names from GameData.
            GameData.ChangeLanguage(_DataLanguage);
            InitializeSkillTable();
            UpdateGradesLabels();
            InitializeListTableHeaders();
            _SkillLimitDisplayForm.UpdateLabels();
            // Without these handlers the popup is never shown; dgvSkills_MouseLeave still hides
            // it.
            if (_EnableSkillLimitPreviewWindow)
            {
                dgvSkills.CellMouseEnter += dgvSkills_CellMouseEnter;
                dgvSkills.CellMouseMove += dgvSkills_CellMouseMove;
            }
            // Enabled is set only once the labels, tables and config are in place.
            Enabled = true;
        }

        private void MainForm_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // Cancel keeps the form open and skips SaveConfig; Yes saves the talismans before
            // closing, No closes without saving them.
            if (PromptSaveCheck(FormStrings.msgSaveBeforeClosing) == DialogResult.Cancel)
            { e.Cancel = true; return; }
            // Window size, languages and the other settings are written on every close that goes
            // ahead.
            SaveConfig();
        }

        private void menuStrip1_MenuActivate(Object sender, EventArgs e)
        {
            // Ends any edit in progress so a menu command such as Save sees the typed value in its
            // cell.
            dgvList.EndEdit();
        }

        private void dgvSkills_CellClick(Object sender, DataGridViewCellEventArgs e)
        {
            // A list cell must be selected as the target; header clicks give index -1 and are
            // ignored.
            if (dgvList.SelectedCells.Count == 0 || e.RowIndex < 0 || e.ColumnIndex < 0)
            { return; }

            // An ID of 0 is a blank grid cell, whose name becomes the empty string.
            Int32 skillID = GameData.SkillTable[e.RowIndex, e.ColumnIndex];
            String skillName = (skillID == 0) ? String.Empty : GameData.GetSkillName(skillID);

            // Each Skill column index plus 1 is its Level column, which the current cell moves to
            // after a skill is set.
            Int32 firstSkillOffset = dgvList.Columns["Skill 1"].Index;
            Int32 secondSkillOffset = dgvList.Columns["Skill 2"].Index;
            DataGridViewCell sc = dgvList.SelectedCells[0];

            // With the grid's new row selected, a new DataRow is built with default grade and
            // slots and the clicked skill as Skill 1.
            if (sc.RowIndex == dgvList.NewRowIndex)
            {   //Create new row in last row
                if (skillID == 0) { return; } //Don't proceed because it's probably a mistake

                DataRow dr = _ListTable.NewRow();
                // The ID exists as soon as NewRow returns and is stored in _SelectedID so a later
                // sort can find this row.
                Int32 newID = _SelectedID = (Int32)dr["ID"];
                dr["Object"] = new Talisman();
                // Grade cache Grades.Length - 1 and Slots cache 0 match Grades.Last() and
                // Slots.First(), set on the grid row below.
                dr["Grade cache"] = GameData.Grades.Length - 1;
                dr["Slots cache"] = 0;
                dr["Skill 1"] = skillName;
                _ListTable.Rows.Add(dr);

                // Once the row is added its grid position may differ from its table position when
                // a sort is in place, so the grid row is found by its ID.
                Int32 newTalismanDataGridViewRowIndex
                    = (from x in dgvList.Rows.Cast<DataGridViewRow>()
                       where (Int32)x.Cells["ID"].Value == newID
                       select x).First().Index;
                // The combo columns are unbound, so they are set on the grid row, not on the
                // DataRow.
                dgvList.Rows[newTalismanDataGridViewRowIndex].Cells["Grade"].Value = GameData.Grades.Last();
                dgvList.Rows[newTalismanDataGridViewRowIndex].Cells["Slots"].Value = GameData.Slots.First();
                // The current cell moves to Level 1 so the level can be typed next.
                dgvList.CurrentCell = dgvList.Rows[newTalismanDataGridViewRowIndex].Cells[firstSkillOffset + 1];
            }
            else if (sc.ColumnIndex == secondSkillOffset || sc.ColumnIndex == secondSkillOffset + 1)
            {   //Set Skill 2
                // Names are compared, not IDs. Clicking a blank cell gives an empty name, which
                // clears Skill 2 unless Skill 1 is also empty.
                if (dgvList.Rows[sc.RowIndex].Cells["Skill 1"].Value as String == skillName) { return; } //Skill cannot be the same as the first one

                _SelectedID = (Int32)dgvList.Rows[sc.RowIndex].Cells["ID"].Value;
                // The value is written through the DataRow found by primary key, so the grid's
                // sort order does not matter.
                _ListTable.Rows.Find(_SelectedID)["Skill 2"] = skillName;
                // The current cell moves to Level 2.
                dgvList.CurrentCell = dgvList.CurrentCell.OwningRow.Cells[secondSkillOffset + 1];
            }
            else
            {   //Set Skill 1
                // Any selected column other than Skill 2 or Level 2 sets Skill 1.
                if (skillID == 0) { return; } //Don't proceed because it's probably a mistake

                // The row's ID is kept in _SelectedID so dgvList_Sorted can follow the row.
                _SelectedID = (Int32)dgvList.Rows[sc.RowIndex].Cells["ID"].Value;
                DataRow dr = _ListTable.Rows.Find(_SelectedID);
                dr["Skill 1"] = skillName;

                //Set skill 2 to empty if it's the same as skill 1
                if (dgvList.CurrentCell.OwningRow.Cells["Skill 2"].Value as String == skillName)
                { dr["Skill 2"] = String.Empty; }

                // The current cell moves to Level 1.
                dgvList.CurrentCell = dgvList.CurrentCell.OwningRow.Cells[firstSkillOffset + 1];
            }
            // Skills written to _ListTable do not raise dgvList_CellValueChanged, so the edit is
            // marked here.
            _IsModified = true;
            // ValidateRow writes the cache, Object and Message cells; with the handler detached
            // those writes do not run dgvList_CellValueChanged again.
            dgvList.CellValueChanged -= dgvList_CellValueChanged;
            ValidateRow(dgvList.CurrentCell.OwningRow);
            dgvList.CellValueChanged += dgvList_CellValueChanged;
            // Focus goes back to the list so shortcut keys and typed levels reach it.
            dgvList.Focus();
        }

        private void dgvSkills_CellMouseEnter(Object sender, DataGridViewCellEventArgs e)
        {
            // Header cells and blank skill cells hide the popup instead of showing stale content.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            { _SkillLimitDisplayForm.Hide(); return; }

            Int32 skillID = GameData.SkillTable[e.RowIndex, e.ColumnIndex];
            if (skillID == 0)
            { _SkillLimitDisplayForm.Hide(); return; }

            // The popup refreshes its grade list and skill before it is placed and shown, so it
            // shows the cell just entered.
            _SkillLimitDisplayForm.UpdateGradesList();
            _SkillLimitDisplayForm.UpdateDisplayedSkill(skillID);
            _SkillLimitDisplayForm.UpdateLocation();
            _SkillLimitDisplayForm.Show();
        }

        private void dgvSkills_CellMouseMove(Object sender, DataGridViewCellMouseEventArgs e)
        {
            // Moving within a cell only moves the popup; its content was set when the cell was
            // entered.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            { _SkillLimitDisplayForm.Hide(); return; }

            if (GameData.SkillTable[e.RowIndex, e.ColumnIndex] == 0)
            { _SkillLimitDisplayForm.Hide(); return; }

            // UpdateLocation runs on every move so the popup follows the mouse.
            _SkillLimitDisplayForm.UpdateLocation();
            _SkillLimitDisplayForm.Show();
        }

        private void dgvSkills_MouseLeave(Object sender, EventArgs e)
        {
            // Leaving the grid hides the popup, since no CellMouseEnter arrives with index -1 once
            // the mouse is outside.
            _SkillLimitDisplayForm.Hide();
        }

        private void cmbFilter_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Returns while either combo box has no selection, as while InitializeFormLabels or
            // UpdateGradesLabels refill them.
            if (cmbGradeFilter.SelectedIndex < 0 || cmbSkillPosFilter.SelectedIndex < 0) { return; }

            // Index 0 of each filter is its "any" entry; a real grade or position starts at index
            // 1.
            Boolean noGrade = cmbGradeFilter.SelectedIndex == 0;
            Boolean noPos = cmbSkillPosFilter.SelectedIndex == 0;
            // Skills that fail the filter are greyed out, not hidden, so the grid keeps its shape.
            DataGridViewCellStyle blankStyle = new DataGridViewCellStyle() { BackColor = Color.LightGray };

            // GetUpperBound plus 1 gives the length of each dimension of GameData.SkillTable.
            Int32 rowCount = GameData.SkillTable.GetUpperBound(0) + 1;
            Int32 colCount = GameData.SkillTable.GetUpperBound(1) + 1;
            for (Int32 r = 0; r < rowCount; r++)
            {
                for (Int32 c = 0; c < colCount; c++)
                {
                    Int32 SkillID = GameData.SkillTable[r, c];
                    if (SkillID == 0) { continue; }

                    // One array per grade, in GameData.Grades order, each with four limit values.
                    Int32[][] skillLimits = GameData.GetSkillLimits(SkillID);
                    //Select skills that have any limit if filter is in Any Grade or Any Position
                    if (noGrade && noPos)
                    { dgvSkills.Rows[r].Cells[c].Style = dgvSkills.DefaultCellStyle; }
                    else if (noGrade)
                    {
                        // Each grade's limit array holds first min, first max, second min and
                        // second max at indexes 0 to 3. So position 1 maps to index 1 (1*2-1) and
                        // position 2 to index 3 (2*2-1).
                        Int32 skillMaxLimitIdx = cmbSkillPosFilter.SelectedIndex * 2 - 1;
                        //between indexes limitmin and limitmax, exclusive, should be 0 if any grade has max limit, for this skillposition
                        dgvSkills.Rows[r].Cells[c].Style = skillLimits.Any(x => x[skillMaxLimitIdx] != 0) ? dgvSkills.DefaultCellStyle : blankStyle;
                    }
                    else if (noPos)
                    { dgvSkills.Rows[r].Cells[c].Style = skillLimits[cmbGradeFilter.SelectedIndex - 1].Any(x => x != 0) ? dgvSkills.DefaultCellStyle : blankStyle; } //Skill has any limit for that grade!
                    else
                    {
                        // With both filters set, a single value is tested; grade filter 3 and
                        // position 2 read skillLimits[2][3].
                        Int32 skillMaxLimitIdx = cmbSkillPosFilter.SelectedIndex * 2 - 1;
                        dgvSkills.Rows[r].Cells[c].Style = (skillLimits[cmbGradeFilter.SelectedIndex - 1][skillMaxLimitIdx] != 0) ? dgvSkills.DefaultCellStyle : blankStyle;
                    }
                }
            }
            // Mono does not repaint a cell when its Style is set, so the grid is repainted here.
            dgvSkills.Invalidate();
        }

        /// <summary>
        /// The filter combo boxes are disabled while auto filter is on, because UpdateFilters sets
        /// them from the selected list cell.
        /// </summary>
        private void chkAutoFilter_CheckedChanged(Object sender, EventArgs e)
        { _AutoFilter = chkAutoFilter.Checked; cmbGradeFilter.Enabled = cmbSkillPosFilter.Enabled = !_AutoFilter; }

        /// <summary>
        /// CommitEdit makes a combo choice raise CellValueChanged at once instead of when the cell
        /// is left.
        /// </summary>
        private void dgvList_CurrentCellDirtyStateChanged(Object sender, EventArgs e)
        {
            //Primarily to commit grade and slots comboboxes immediately
            if (dgvList.CurrentCell.OwningColumn is DataGridViewComboBoxColumn)
            { dgvList.CommitEdit(DataGridViewDataErrorContexts.Commit); }
        }

        private void dgvList_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
        {
            // ValidateRow writes Message itself, so changes to that column are not treated as user
            // edits.
            if (e.ColumnIndex == dgvList.Columns["Message"].Index || e.RowIndex < 0 || e.ColumnIndex < 0) { return; } //Message column doesn't count! Or changes when not on a row
            _IsModified = true;
            // The handler is detached while it fills defaults and validates, so its own writes do
            // not run it again.
            dgvList.CellValueChanged -= dgvList_CellValueChanged;

            //Auto fill in 0-star + 1-slot when typing a talisman first
            if (dgvList.Rows[e.RowIndex].Cells["Grade"].Value == null) { dgvList.Rows[e.RowIndex].Cells["Grade"].Value = GameData.Grades.Last(); }
            // A new row typed into directly gets Slots.First(), matching the Slots cache value 0
            // used for rows built in code.
            if (dgvList.Rows[e.RowIndex].Cells["Slots"].Value == null) { dgvList.Rows[e.RowIndex].Cells["Slots"].Value = GameData.Slots.First(); }
            // Validation runs after the defaults so it finds a grade and slot count to check
            // against.
            ValidateRow(dgvList.Rows[e.RowIndex]);
            dgvList.CellValueChanged += dgvList_CellValueChanged;
        }

        /// <summary>
        /// Every user-added row counts as an unsaved change.
        /// </summary>
        private void dgvList_UserAddedRow(Object sender, DataGridViewRowEventArgs e)
        { _IsModified = true; }

        /// <summary>
        /// Also reached from ListDataGridView.ProcessDataGridViewKey when Delete removes rows.
        /// </summary>
        private void dgvList_UserDeletedRow(Object sender, DataGridViewRowEventArgs e)
        { _IsModified = true; }

        private void dgvList_DataError(Object sender, DataGridViewDataErrorEventArgs e)
        {
            // The Level columns are Int32, so text that does not parse fails here; other errors
            // show the exception's own message and type.
            if (e.ColumnIndex == dgvList.Columns["Level 1"].Index || e.ColumnIndex == dgvList.Columns["Level 2"].Index)
            {
                MessageBox.Show(FormStrings.msgLevelNotNumeric, FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Mono ends the edit again when the form is activated after the message box, so the
                // bad text is dropped here or the message returns without end.
                dgvList.CancelEdit();
            }
            else { MessageBox.Show(e.Exception.Message, e.Exception.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void dgvList_CellMouseDown(Object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void dgvList_ColumnHeaderMouseClick(Object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void dgvList_Sorted(Object sender, EventArgs e)
        {
            // The cell writes below would otherwise each run dgvList_CellValueChanged.
            dgvList.CellValueChanged -= dgvList_CellValueChanged;
            Boolean selectionVisible = false;
            foreach (DataGridViewRow row in dgvList.Rows)
            {
                // The grid's new row is last and has no ID, so the loop stops there.
                if (row.IsNewRow) { break; }
                // Only the first row with the kept ID moves the current cell.
                if (!selectionVisible && _SelectedID >= 0 && _SelectedID == (Int32)row.Cells["ID"].Value)
                {
                    // The current cell keeps its column and moves to the row that now holds the
                    // kept ID.
                    dgvList.CurrentCell = dgvList.Rows[row.Index].Cells[dgvList.SelectedCells[0].ColumnIndex]; //Move current cell to appropriate row without switching column.
                    selectionVisible = true;
                }
                // The unbound combo cells are refilled from the cache columns; Grade cache 2 gives
                // GameData.Grades[2].
                row.Cells["Grade"].Value = GameData.Grades[(Int32)row.Cells["Grade cache"].Value];
                row.Cells["Slots"].Value = GameData.Slots[(Int32)row.Cells["Slots cache"].Value];
            }
            dgvList.CellValueChanged += dgvList_CellValueChanged;
        }

        private void dgvList_SelectionChanged(Object sender, EventArgs e)
        {
            // Each change stops the timer; it restarts only if auto filter is on and a real cell
            // is selected.
            tmrTalismanListSelectionChangedDelay.Stop();
            if (!_AutoFilter || dgvList.SelectedCells.Count == 0 || dgvList.SelectedCells[0].RowIndex < 0 || dgvList.SelectedCells[0].ColumnIndex < 0) { return; }
            // The tick follows the timer interval, so quick selection changes lead to one
            // UpdateFilters call.
            tmrTalismanListSelectionChangedDelay.Start();
        }

        private void tmrTalismanListSelectionChangedDelay_Tick(Object sender, EventArgs e)
        {
            // The timer is stopped first so UpdateFilters runs once per restart.
            tmrTalismanListSelectionChangedDelay.Stop();
            UpdateFilters();
        }

        #endregion Event Handling

        #region Menu

        private void loadSaveDataToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Cancel in the save prompt aborts the load before the file dialog opens.
            if (PromptSaveCheck() == DialogResult.Cancel)
            { return; }
            _IsModified = false;

            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = FormStrings.msgSelectSystemFile;
                // The dialog starts on the file name GameData gives for the current version.
                ofd.FileName = GameData.DefaultFilename;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    _Filepath = ofd.FileName;

                    // The parser class follows the version chosen in cmbVersion; a parser that
                    // throws leaves the old one and the old list in place.
                    switch (GameData.Version)
                    {
                        case GameData.GameVersion.MHXX:
                            try { _BinaryParser = new MHXXBinaryParser(File.ReadAllBytes(_Filepath)); }
                            catch (ArgumentException x)
                            { MessageBox.Show(String.Format("{0}: {1}", FormStrings.msgLoadSaveFailed, x.Message), FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                            break;

                        case GameData.GameVersion.MHX:
                            try { _BinaryParser = new MHXBinaryParser(File.ReadAllBytes(_Filepath)); }
                            catch (ArgumentException x)
                            { MessageBox.Show(String.Format("{0}: {1}", FormStrings.msgLoadSaveFailed, x.Message), FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                            break;

                        case GameData.GameVersion.MH4G:
                            // For MH4G the second argument is first false; after an
                            // ArgumentException the user may agree to msgSkipFileSizeCheck, and
                            // the read is tried again with true. ApplicationException is shown as
                            // a decryption failure.
                            try { _BinaryParser = new MH4GBinaryParser(File.ReadAllBytes(_Filepath), false); }
                            catch (ArgumentException x)
                            {
                                MessageBox.Show(String.Format("{0}: {1}", FormStrings.msgLoadSaveFailed, x.Message), FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error);

                                if (MessageBox.Show(FormStrings.msgSkipFileSizeCheck, FormStrings.msgError, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    try { _BinaryParser = new MH4GBinaryParser(File.ReadAllBytes(_Filepath), true); }
                                    catch (ApplicationException exp)
                                    { MessageBox.Show(String.Format("{0}: {1}", FormStrings.msgDecryptFailed, exp.Message), FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                                }
                                else
                                { return; }
                            }
                            catch (ApplicationException x)
                            { MessageBox.Show(String.Format("{0}: {1}", FormStrings.msgDecryptFailed, x.Message), FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
                            break;

                        // Versions with no parser return here and leave the controls as they were.
                        default: return;
                    }

                    // These controls stay disabled until a file has been parsed.
                    cmbPlayer.Enabled = saveChangesToolStripMenuItem.Enabled = exportToCSVToolStripMenuItem.Enabled = dgvList.Enabled = true;
                    cmbPlayer.Items.Clear();
                    cmbPlayer.Items.AddRange(_BinaryParser.GetCharacterNames());
                    // Items.Clear leaves no selection, so setting index 0 raises
                    // cmbPlayer_SelectedIndexChanged, which loads the first character's talismans.
                    cmbPlayer.SelectedIndex = 0;
                }
            }
        }

        private void cmbPlayer_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // While disabled, cmbPlayer holds only the placeholder set by InitializeFormLabels,
            // which must not load anything.
            if (!cmbPlayer.Enabled) { return; }

            //If character fails to load for any reason or prompt for cancel, reset combobox
            if (String.IsNullOrEmpty(cmbPlayer.Text) || PromptSaveCheck() == DialogResult.Cancel)
            {   //If text is null/empty then make it load choose the first item, which is just index 0
                // The selection goes back to the current character with the handler detached, so
                // the prompt is not shown a second time.
                cmbPlayer.SelectedIndexChanged -= cmbPlayer_SelectedIndexChanged;
                cmbPlayer.SelectedIndex = (Int32)_SelectedCharacter;
                cmbPlayer.SelectedIndexChanged += cmbPlayer_SelectedIndexChanged;
                return;
            }

            // The combo index is cast straight to BinaryParser.Character, so item order must match
            // that enum.
            _SelectedCharacter = (BinaryParser.Character)cmbPlayer.SelectedIndex;
            _LoadedList = _BinaryParser.GetTalismanList(_SelectedCharacter);
            UpdateList();
        }

        /// <summary>
        /// Replaces the grid contents with _LoadedList, one row per talisman, and leaves the list
        /// marked as unmodified.
        /// </summary>
        private void UpdateList()
        {
            // Clear empties the rows but keeps the AutoIncrement counter running.
            _ListTable.Clear();
            // Moving step and seed away and back restarts the counter, so the first new row gets
            // ID 1 again.
            _ListTable.Columns["ID"].AutoIncrementStep = -1;
            _ListTable.Columns["ID"].AutoIncrementSeed = -1;
            _ListTable.Columns["ID"].AutoIncrementStep = 1;
            _ListTable.Columns["ID"].AutoIncrementSeed = 1;
            // With no sort, grid row i is DataRow i, which the indexing below relies on.
            _ListTable.DefaultView.Sort = String.Empty;

            // Handler detached so loading rows is not counted as edits.
            dgvList.CellValueChanged -= dgvList_CellValueChanged;
            // An empty list still gets one blank row with default grade and slots and the current
            // cell on Skill 1.
            if (_LoadedList.Count == 0)
            {
                DataRow dr = _ListTable.NewRow();
                dr["Object"] = new Talisman();
                dr["Grade cache"] = GameData.Grades.Length - 1;
                dr["Slots cache"] = 0;
                _ListTable.Rows.Add(dr);
                //Always "one row will be created"
                dgvList.Rows[0].Cells["Grade"].Value = GameData.Grades.Last();
                dgvList.Rows[0].Cells["Slots"].Value = GameData.Slots.First();
                dgvList.CurrentCell = dgvList.Rows[0].Cells["Skill 1"];
            }
            // Runs zero times when the empty-list branch above has run.
            for (Int32 i = 0; i < _LoadedList.Count; i++)
            {
                Talisman t = _LoadedList[i];
                DataRow r = _ListTable.NewRow();
                r["Object"] = t;
                // Grade in a Talisman counts from 1 and the cache from 0; Grade 1 gives index 0
                // and the combo value Grades[0].
                r["Grade cache"] = t.Grade - 1;
                r["Slots cache"] = t.Slots;
                // A skill ID of 0 shows as an empty name.
                r["Skill 1"] = t.Skill1 == 0 ? String.Empty : GameData.GetSkillName(t.Skill1);
                r["Level 1"] = t.Level1;
                r["Skill 2"] = t.Skill2 == 0 ? String.Empty : GameData.GetSkillName(t.Skill2);
                r["Level 2"] = t.Level2;
                // Only rows with decorations get a message here; ValidateRow may replace it with a
                // limit warning.
                if (t.HasDecorations)
                { r["Message"] = FormStrings.msgHasDecorations; }
                _ListTable.Rows.Add(r);
                dgvList.Rows[i].Cells["Grade"].Value = GameData.Grades[t.Grade - 1];
                dgvList.Rows[i].Cells["Slots"].Value = GameData.Slots[t.Slots];
                // Each row is checked as it is added, so rows over the limits are marked at once.
                ValidateRow(dgvList.Rows[i]);
            }

            dgvList.CellValueChanged += dgvList_CellValueChanged;
            // Cleared last because the writes above can set it.
            _IsModified = false;
        }

        private void saveChangesToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Rows are split by whether their Talisman already has a place in the save.
            List<Talisman> updatedTalismanList = new List<Talisman>();
            List<Talisman> newTalismanList = new List<Talisman>();

            //Prepare list of edited or new talismans to be save
            foreach (DataGridViewRow row in dgvList.Rows)
            {
                // Rows whose Object cell is empty get a new Talisman.
                Talisman t = row.Cells["Object"].Value as Talisman ?? new Talisman();

                //Make sure that row want to be saved is valid
                if (String.IsNullOrEmpty(row.Cells["Skill 1"].Value as String) || String.IsNullOrEmpty(row.Cells["Level 1"].Value.ToString()))
                { continue; }

                //If Grade or Slots are blank (somehow), set to defaults
                if (String.IsNullOrEmpty(row.Cells["Grade"].Value as String)) { row.Cells["Grade"].Value = GameData.Grades.Last(); }
                // A grid that shows a blank grade or slot count is reset to the same defaults used
                // for new rows.
                if (String.IsNullOrEmpty(row.Cells["Slots"].Value as String)) { row.Cells["Slots"].Value = GameData.Slots.First(); }

                //Set values
                t.Grade = (Byte)(Array.FindIndex(GameData.Grades, x => x == row.Cells["Grade"].Value as String) + 1);
                // A grade combo showing Grades[2] gives t.Grade 3, while Slots keeps the plain
                // index into GameData.Slots.
                t.Slots = (Byte)(Array.FindIndex(GameData.Slots, x => x == row.Cells["Slots"].Value as String));
                t.Skill1 = GameData.GetSkillID(row.Cells["Skill 1"].Value as String);
                t.Level1 = Convert.ToSByte(row.Cells["Level 1"].Value);
                // Skill 2 is kept only when it has a name and a non-zero level; otherwise both are
                // written as 0 and the grid cells are set to match.
                if (String.IsNullOrEmpty(row.Cells["Skill 2"].Value as String) || String.IsNullOrEmpty(row.Cells["Level 2"].FormattedValue as String) || (Int32)row.Cells["Level 2"].Value == 0)
                {
                    t.Skill2 = 0; t.Level2 = 0;
                    if (!String.IsNullOrEmpty(row.Cells["Skill 2"].Value as String)) { row.Cells["Skill 2"].Value = String.Empty; }
                    if (String.IsNullOrEmpty(row.Cells["Level 2"].FormattedValue as String) || (Int32)row.Cells["Level 2"].Value != 0) { row.Cells["Level 2"].Value = 0; }
                }
                else
                {
                    t.Skill2 = GameData.GetSkillID(row.Cells["Skill 2"].Value as String);
                    t.Level2 = Convert.ToSByte(row.Cells["Level 2"].Value);
                }

                //Add to proper list depending on whether is edited or newly added
                if (t.Index >= 0) { updatedTalismanList.Add(t); }
                else { newTalismanList.Add(t); }
            }

            // The parser receives both lists and reports totals in r.
            BinaryParser.UpdateReport r = _BinaryParser.UpdateTalismanList(_SelectedCharacter, updatedTalismanList, newTalismanList);

            // The lists are read after the call; entries still in updatedTalismanList are reported
            // as failures, and the save stops before anything is written to disk.
            if (updatedTalismanList.Count > 0)
            {   //Warn user that save failed because this should never happen
                MessageBox.Show(String.Format("{0}: {1}{2}{3}", FormStrings.msgExistingEntriesSaveFailLine1, updatedTalismanList.Count, Environment.NewLine, FormStrings.msgExistingEntriesSaveFailLine2), FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The backup copies the file as it is on disk, before the new bytes are written.
            if (_AutoBackup)
            {
                if (!Directory.Exists("Backups"))
                { Directory.CreateDirectory("Backups"); }

                //Save backup file first
                File.Copy(_Filepath, Path.Combine("Backups", String.Format("{0}_{1}", DateTime.Now.ToString("MM-dd-yyyy_HH-mm-ss"), GameData.Version)));
                // The pattern matches the timestamp file names built above, so other files in the
                // folder are not counted or deleted.
                List<FileInfo> backups = new DirectoryInfo("Backups").GetFiles("*-*-*_*-*-*").ToList();

                //Remove oldest backup files until we are within limits
                while (_Backups2Keep > 0 && backups.Count > _Backups2Keep)
                {
                    // Aggregate keeps the file with the earlier creation time at each step and
                    // returns the oldest.
                    FileInfo oldestBackup = backups.Aggregate((oldest, next) => next.CreationTimeUtc < oldest.CreationTimeUtc ? next : oldest);
                    oldestBackup.Delete();
                    backups.Remove(oldestBackup);
                }
            }

            // The whole file is replaced with the parser's bytes.
            File.WriteAllBytes(_Filepath, _BinaryParser.SaveData);
            // The parser's new list becomes the source for later CSV exports.
            _LoadedList = r.NewList;

            // Entries left in newTalismanList are reported as not saved for lack of space; the
            // rest of the save has already been written.
            if (newTalismanList.Count > 0)
            {   //Warn user that some talismans weren't saved, more friendlier than updatetalismanlist's error parameter
                MessageBox.Show(String.Format("{0}: {1}{2}", FormStrings.msgNewlySaved, r.NewlySavedCount, Environment.NewLine)
                    + String.Format("{0}: {1}{2}", FormStrings.msgTotalCount, r.TotalTalismanCount, Environment.NewLine)
                    + String.Format("{0}: {1}{2}", FormStrings.msgEmptySlots, r.EmptySlotCount, Environment.NewLine)
                    + String.Format("{0}: {1}{2}{3}", FormStrings.msgSaveFailed, newTalismanList.Count, Environment.NewLine, Environment.NewLine)
                    + FormStrings.msgSaveFailNoSpace, FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(String.Format("{0}: {1}{2}", FormStrings.msgNewlySaved, r.NewlySavedCount, Environment.NewLine)
                    + String.Format("{0}: {1}{2}", FormStrings.msgTotalCount, r.TotalTalismanCount, Environment.NewLine)
                    + String.Format("{0}: {1}{2}{3}", FormStrings.msgEmptySlots, r.EmptySlotCount, Environment.NewLine, Environment.NewLine)
                    + FormStrings.msgSaveSuccessful, FormStrings.msgSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Cleared even when some new talismans were not saved.
            _IsModified = false;
        }

        private void exportToCSVToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Export reads _LoadedList, not the grid, so unsaved edits are offered for saving
            // first; Cancel aborts the export.
            if (PromptSaveCheck() == DialogResult.Cancel) { return; }
            List<String> talismanLines = new List<String>();

            foreach (Talisman t in _LoadedList)
            {
                StringBuilder line = new StringBuilder();
                // Uses GameData's GetDefault lookups, not the display names shown in the grid.
                line.Append(GameData.GetDefaultGrade(t.Grade) + ",");
                line.Append(t.Slots.ToString() + ",");
                line.Append(GameData.GetDefaultSkillName(t.Skill1) + ",");
                line.Append(t.Level1.ToString());
                // A second skill and level are written only when Skill2 is not 0, so a line has
                // four or six fields.
                if (t.Skill2 != 0)
                {
                    line.Append("," + GameData.GetDefaultSkillName(t.Skill2) + ",");
                    line.Append(t.Level2.ToString());
                }
                // Each line ends with a carriage return and line feed.
                line.Append("\r\n");
                talismanLines.Add(line.ToString());
            }

            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Title = FormStrings.msgSelectExportTarget;
                sfd.FileName = "CHARM.csv";
                sfd.Filter = "GANSIMU-compatible CSV|*.csv";
                sfd.OverwritePrompt = true;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // FileMode.Create truncates an existing file; the text is written as
                    // Shift-JIS.
                    using (StreamWriter writer = new StreamWriter((File.Open(sfd.FileName, FileMode.Create)), Encoding.GetEncoding("shift-jis")))
                    {
                        foreach (String s in talismanLines) { writer.Write(s); }
                    }
                }
            }
        }

        private void changeLanguageToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            using (LanguageForm f = new LanguageForm())
            {
                //Get UI language
                System.Globalization.CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;
                // The culture name's prefix picks the current UI language: "ja" gives Japanese,
                // "zh" Chinese, anything else English.
                LanguageForm.Language guiLanguage;
                if (cultureInfo.Name.StartsWith("ja")) { guiLanguage = LanguageForm.Language.Japanese; }
                else if (cultureInfo.Name.StartsWith("zh")) { guiLanguage = LanguageForm.Language.Chinese; }
                else { guiLanguage = LanguageForm.Language.English; }

                f.GUILanguage = guiLanguage;
                f.DataLanguage = _DataLanguage;
                // Nothing changes unless the dialog returns OK.
                if (f.ShowDialog() == DialogResult.OK)
                {
                    if (f.GUILanguage != guiLanguage)
                    {
                        switch (f.GUILanguage)
                        {
                            // Each choice sets the matching UI culture for this thread.
                            case LanguageForm.Language.English: System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en"); break;
                            case LanguageForm.Language.Japanese: System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("ja"); break;
                            case LanguageForm.Language.Chinese: System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("zh-TW"); break;
                        }
                        // Labels, headers and the skill popup are redrawn with the new culture.
                        InitializeFormLabels();
                        InitializeSkillTableHeaders();
                        InitializeListTableHeaders();
                        _SkillLimitDisplayForm.UpdateLabels();
                        // Rows are checked again so their messages are rebuilt in the new
                        // language.
                        dgvList.CellValueChanged -= dgvList_CellValueChanged;
                        foreach (DataGridViewRow row in dgvList.Rows)
                        { ValidateRow(row); }
                        dgvList.CellValueChanged += dgvList_CellValueChanged;
                        // GUILanguage is stored here rather than in SaveConfig; it reaches disk
                        // when SaveConfig saves on close.
                        // The key is optional in the config file, so it is added when missing.
                        if (_Config.AppSettings.Settings["GUILanguage"] == null) { _Config.AppSettings.Settings.Add("GUILanguage", String.Empty); }
                        _Config.AppSettings.Settings["GUILanguage"].Value = ((Int32)f.GUILanguage).ToString();
                    }
                    // A data language change renames skills and grades in GameData and rebuilds
                    // the tables and combo boxes from it.
                    if (f.DataLanguage != _DataLanguage)
                    {
                        // Any sort on the list view is dropped before the names are rewritten.
                        _ListTable.DefaultView.Sort = String.Empty;
                        _DataLanguage = f.DataLanguage;
                        GameData.ChangeLanguage(_DataLanguage);
                        InitializeSkillTable();
                        UpdateGradesLabels();
                    }
                }
            }
        }

        private void aboutToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            MessageBox.Show(String.Format("{0}{1}v{2}{3}Written by: Brivotia", Application.ProductName, Environment.NewLine, Application.ProductVersion, Environment.NewLine), "About", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        #region Debug

        /// <summary>
        /// Adds one row per skill ID from 1 to 146, skipping four IDs, at the first grade where
        /// level 1 passes IsSkillValid as Skill 1.
        /// </summary>
        private void debugAddAllSkillsToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            _ListTable.Rows.Clear();
            for (Int32 i = 1; i <= 146; i++)
            {
                if ((new Int32[] { 131, 132, 133, 134 }).Any(x => x == i)) { continue; }
                Int32 j = 0;
                for (; j < GameData.Grades.Length; j++)
                { if (GameData.IsSkillValid(i, 1, j + 1, true)) { break; } }

                //Needs Guard
                Boolean needsGuard = false;
                if (j == GameData.Grades.Length)
                {
                    // When no grade allows the skill as Skill 1, grades are searched again for it
                    // as Skill 2, and the row puts skill 6 first.
                    needsGuard = true;
                    for (j = 0; j < GameData.Grades.Length; j++)
                    { if (GameData.IsSkillValid(i, 1, j + 1, false)) { break; } }
                }

                DataRow dr = _ListTable.NewRow();
                // Each added row becomes the _SelectedID, as with rows added from the skill grid.
                Int32 id = _SelectedID = (Int32)dr["ID"];
                dr["Object"] = new Talisman();
                dr["Grade cache"] = j;
                dr["Slots cache"] = 0;
                if (needsGuard)
                {
                    dr["Skill 1"] = GameData.GetSkillName(6);
                    dr["Level 1"] = 1;
                    dr["Skill 2"] = GameData.GetSkillName(i);
                    dr["Level 2"] = 1;
                }
                else
                {
                    dr["Skill 1"] = GameData.GetSkillName(i);
                    dr["Level 1"] = 1;
                }
                _ListTable.Rows.Add(dr);

                // The grid row is found by ID, as in dgvSkills_CellClick, to set its unbound combo
                // cells.
                Int32 newTalismanDataGridViewRowIndex
                    = (from x in dgvList.Rows.Cast<DataGridViewRow>()
                       where (Int32)x.Cells["ID"].Value == id
                       select x).First().Index;

                dgvList.Rows[newTalismanDataGridViewRowIndex].Cells["Grade"].Value = GameData.Grades[j];
                dgvList.Rows[newTalismanDataGridViewRowIndex].Cells["Slots"].Value = GameData.Slots.First();
            }
        }

        private void debugAddTestTalismansToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Each call below adds one row per skill, grade and level; the second call, for two
            // skills, one grade and three levels, adds 6 rows.
            _ListTable.Rows.Clear();
            debugAddTalisman(new Int32[] { 6 }, new Int32[] { 5 }, new Int32[] { -12, -11 }, 2);
            debugAddTalisman(new Int32[] { 7, 14 }, new Int32[] { 3 }, new Int32[] { -12, -11, -10 }, 2);
            debugAddTalisman(new Int32[] { 33 }, new Int32[] { 5 }, new Int32[] { -12, -11, -10, -9, -8, -7, -6 }, 2);
            debugAddTalisman(new Int32[] { 34 }, new Int32[] { 5 }, new Int32[] { -12, -11 }, 2);
            debugAddTalisman(new Int32[] { 42 }, new Int32[] { 5 }, new Int32[] { -12, -11, -10, -9, -8 }, 2);
            debugAddTalisman(new Int32[] { 67 }, new Int32[] { 3 }, new Int32[] { -5, -4, 4, 5 }, 2);
            debugAddTalisman(new Int32[] { 108 }, new Int32[] { 5 }, new Int32[] { -12, -11 }, 2);
            debugAddTalisman(new Int32[] { 122 }, new Int32[] { 1 }, new Int32[] { 9, 10, 11, 12, 13, 14, 15 }, 1);
            debugAddTalisman(new Int32[] { 126 }, new Int32[] { 3 }, new Int32[] { -8, -7, -6, -5, -4, 4, 5, 6, 7, 8, 9, 10 }, 2);
        }

        /// <summary>
        /// Clears only the grid table; the loaded list and the file are not touched.
        /// </summary>
        private void debugClearTalismansToolStripMenuItem_Click(Object sender, EventArgs e)
        { _ListTable.Rows.Clear(); }

        private void debugAddAllMaxTalismansToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Fills the list with rows just outside and then exactly at each skill's limits for
            // grade 1.
            _ListTable.Rows.Clear();
            #region Expand
            for (Int32 i = 1; i <= 179; i++)
            {
                if ((new Int32[] { 138, 139, 140, 141, 142, 143, 180, 203 }).Any(x => x == i)) { continue; }
                Int32[][] limits = GameData.GetSkillLimits(i);
                // Only the first grade's limits are used.
                foreach (Int32 j in (new Int32[] { 1 }))
                {
                    // Minimum limit
                    Int32 minimum = limits[j - 1][0];
                    // Maximum limit
                    Int32 maximum = limits[j - 1][1];
                    // Second minimum limit
                    Int32 secondMinimum = limits[j - 1][2];
                    // Second maximum limit
                    Int32 secondMaximum = limits[j - 1][3];

                    // Below minimum test cases
                    if (minimum > 1) { debugAddTalisman(new Int32[] { i }, new Int32[] { j }, new Int32[] { minimum - 1 }, 1); }

                    // Above maximum test cases
                    if (maximum != 0) { debugAddTalisman(new Int32[] { i }, new Int32[] { j }, new Int32[] { maximum + 1 }, 1); } // Single lv
                    // A second range exists only when its maximum is not zero.
                    if (secondMaximum != 0)
                    {
                        // When the second range starts at 1, the lower test level is -1 instead of
                        // 0.
                        if (secondMinimum == 1)
                        { debugAddTalisman(new Int32[] { i }, new Int32[] { j }, new Int32[] { -1, secondMaximum + 1 }, 2); }
                        else
                        { debugAddTalisman(new Int32[] { i }, new Int32[] { j }, new Int32[] { secondMinimum - 1, secondMaximum + 1 }, 2); }
                    } //Double lv
                }
            }
            #endregion

            #region Dual Expand
            for (Int32 i = 1; i <= 179; i++)
            {
                if ((new Int32[] { 138, 139, 140, 141, 142, 143, 180, 203 }).Any(x => x == i)) { continue; }
                Int32[][] limits = GameData.GetSkillLimits(i);
                foreach (Int32 j in (new Int32[] { 1 }))
                {
                    // Minimum limit
                    Int32 minimum = limits[j - 1][0];
                    // Maximum limit
                    Int32 maximum = limits[j - 1][1];
                    // Second minimum limit
                    Int32 secondMinimum = limits[j - 1][2];
                    // Second maximum limit
                    Int32 secondMaximum = limits[j - 1][3];

                    // Level rows at the first range's minimum and maximum, as Skill 1.
                    if (maximum != 0) { debugAddTalisman(new Int32[] { i }, new Int32[] { j }, new Int32[] { minimum, maximum }, 1); } // Single lv
                    if (secondMaximum != 0)
                    {
                        if (secondMinimum == 1)
                        { debugAddTalisman(new Int32[] { i }, new Int32[] { j }, new Int32[] { 1, secondMaximum }, 2); }
                        else
                        { debugAddTalisman(new Int32[] { i }, new Int32[] { j }, new Int32[] { secondMinimum, secondMaximum }, 2); }
                    } //Double lv
                }
            }
            #endregion
            #region Forced slot skill issue, the "mystery".
            // Extra rows for skill 109 at grade 3 over a spread of levels in both positions.
            debugAddTalisman(new Int32[] { 109 }, new Int32[] { 3 }, new Int32[] { 3, 4, 5, 6, 7, 8, 9, 10 }, 1);
            debugAddTalisman(new Int32[] { 109 }, new Int32[] { 3 }, new Int32[] { -10, -9, -8, -7, -6, -5, -4, -3, 3, 4, 5, 6, 7, 8, 9, 10 }, 2);
            #endregion
        }

        private void debugAddAllOverMaxTalismansToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            _ListTable.Rows.Clear();
            // For skill IDs 1 to 130 and grades 1, 3 and 5, adds rows one step past the limits.
            for (Int32 k = 1; k <= 130; k++)
            {
                Int32[][] limits = GameData.GetSkillLimits(k);
                foreach (Int32 j in (new Int32[] { 1, 3, 5 }))
                {
                    Int32 minimum = limits[j - 1][0];
                    Int32 maximum = limits[j - 1][1];
                    Int32 secondMinimum = limits[j - 1][2];
                    Int32 secondMaximum = limits[j - 1][3];
                    // Grade 1 gets one row at maximum + 1; grades 3 and 5 also get second-position
                    // rows at second minimum - 1 and second maximum + 1.
                    if (j == 1) { debugAddTalisman(new Int32[] { k }, new Int32[] { j }, new Int32[] { maximum + 1 }, 1); }
                    else
                    {
                        debugAddTalisman(new Int32[] { k }, new Int32[] { j }, new Int32[] { maximum + 1 }, 1);
                        debugAddTalisman(new Int32[] { k }, new Int32[] { j }, new Int32[] { secondMinimum - 1 }, 2);
                        debugAddTalisman(new Int32[] { k }, new Int32[] { j }, new Int32[] { secondMaximum + 1 }, 2);
                    }
                }
            }
        }

        private void debugAddAndSaveTalismansToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Builds talismans in code and saves them straight to the file, with no grid rows, no
            // save prompt and no backup.
            List<Talisman> updatedTalismanList = new List<Talisman>();
            List<Talisman> newTalismanList = new List<Talisman>();

            foreach (Int32 g in new Int32[] { 10 })
            {
                foreach (Int32 s in Enumerable.Range(1, 1))
                {
                    Talisman t = new Talisman();
                    // One talisman of grade 10 with skill 1 at level 1 and no second skill.
                    t.Grade = Convert.ToByte(g);
                    t.Slots = 0;
                    t.Skill1 = Convert.ToByte(s);
                    t.Level1 = 1;
                    t.Skill2 = 0;
                    t.Level2 = 0;
                    newTalismanList.Add(t);
                }
            }

            // Same parser call and report as the Save menu item.
            BinaryParser.UpdateReport r = _BinaryParser.UpdateTalismanList(_SelectedCharacter, updatedTalismanList, newTalismanList);
            File.WriteAllBytes(_Filepath, _BinaryParser.SaveData);

            _LoadedList = r.NewList;

            if (newTalismanList.Count > 0)
            {   //Warn user that some talismans weren't saved, more friendlier than updatetalismanlist's error parameter
                MessageBox.Show(String.Format("{0}: {1}{2}", FormStrings.msgNewlySaved, r.NewlySavedCount, Environment.NewLine)
                    + String.Format("{0}: {1}{2}", FormStrings.msgTotalCount, r.TotalTalismanCount, Environment.NewLine)
                    + String.Format("{0}: {1}{2}", FormStrings.msgEmptySlots, r.EmptySlotCount, Environment.NewLine)
                    + String.Format("{0}: {1}{2}{3}", FormStrings.msgSaveFailed, newTalismanList.Count, Environment.NewLine, Environment.NewLine)
                    + FormStrings.msgSaveFailNoSpace, FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(String.Format("{0}: {1}{2}", FormStrings.msgNewlySaved, r.NewlySavedCount, Environment.NewLine)
                    + String.Format("{0}: {1}{2}", FormStrings.msgTotalCount, r.TotalTalismanCount, Environment.NewLine)
                    + String.Format("{0}: {1}{2}{3}", FormStrings.msgEmptySlots, r.EmptySlotCount, Environment.NewLine, Environment.NewLine)
                    + FormStrings.msgSaveSuccessful, FormStrings.msgSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            _IsModified = false;
        }

        /// <summary>
        /// Adds one row for each skill, grade and level in the given arrays; grades count from 1
        /// and position is 1 or 2.
        /// </summary>
        private void debugAddTalisman(Int32[] skills, Int32[] grades, Int32[] levels, Int32 position)
        {
            foreach (Int32 s in skills)
            {
                foreach (Int32 g1 in grades)
                {
                    // The 1-based grade becomes an index into GameData.Grades.
                    Int32 g = g1 - 1;
                    foreach (Int32 l in levels)
                    {
                        DataRow dr = _ListTable.NewRow();
                        Int32 id = _SelectedID = (Int32)dr["ID"];
                        dr["Object"] = new Talisman();
                        dr["Grade cache"] = g;
                        dr["Slots cache"] = 0;
                        if (position == 2)
                        {
                            // Position 2 needs a filler Skill 1: grades above 7 use 66 at level 3,
                            // others 104 at level 1, and the alternative ID is taken when s equals
                            // the filler.
                            if (g1 > 7)
                            {
                                dr["Skill 1"] = GameData.GetSkillName(s == 66 ? 69 : 66);
                                dr["Level 1"] = 3;
                            }
                            else
                            {
                                dr["Skill 1"] = GameData.GetSkillName(s == 104 ? 6 : 104);
                                dr["Level 1"] = 1;
                            }
                            dr["Skill 2"] = GameData.GetSkillName(s);
                            dr["Level 2"] = l;
                        }
                        else
                        {
                            dr["Skill 1"] = GameData.GetSkillName(s);
                            dr["Level 1"] = l;
                        }
                        _ListTable.Rows.Add(dr);

                        // The new grid row is found by ID to set the combo cells.
                        Int32 newTalismanDataGridViewRowIndex
                            = (from x in dgvList.Rows.Cast<DataGridViewRow>()
                               where (Int32)x.Cells["ID"].Value == id
                               select x).First().Index;

                        dgvList.Rows[newTalismanDataGridViewRowIndex].Cells["Grade"].Value = GameData.Grades[g];
                        dgvList.Rows[newTalismanDataGridViewRowIndex].Cells["Slots"].Value = GameData.Slots.First();
                    }
                }
            }
        }

        #endregion Debug

        #endregion Menu

        #region Game Version

        private void cmbVersion_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Combo index i maps to enum value i + 1, as set up in MainForm_Load.
            GameData.GameVersion v = (GameData.GameVersion)(cmbVersion.SelectedIndex + 1);
            //Prompt for save if app is done initializing and it's not the same as current version.
            if (v == GameData.Version || PromptSaveCheck() == DialogResult.Cancel)
            { return; }

            // ChangeVersion loads the version's data; the form cannot run without it, so a failure
            // closes the application.
            try { GameData.ChangeVersion(v); }
            catch (FileNotFoundException x)
            {
                MessageBox.Show(String.Format("{0}: {1}", FormStrings.msgSkillListNotFound, x.FileName), FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Detaching FormClosing makes Exit skip the save prompt and SaveConfig.
                FormClosing -= MainForm_FormClosing;
                Application.Exit();
                return;
            }
            catch (FileLoadException x)
            {
                // The exception message carries a code that picks the error text shown.
                switch (x.Message)
                {
                    case "STRING_SPLIT_ERROR":
                        MessageBox.Show(String.Format("{0}: {1}", FormStrings.msgSkillLimitMissing, x.FileName), FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;

                    case "REGEX_SPLIT_ERROR":
                        MessageBox.Show(String.Format("{0}: {1}", FormStrings.msgSkillLimitParseFail, x.FileName), FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;

                    default:
                        MessageBox.Show(String.Format("UNKNOWN ERROR: {0}", x.Message), FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
                FormClosing -= MainForm_FormClosing;
                Application.Exit();
                return;
            }

            //Reset GUI first
            _IsModified = false;
            // Controls stay disabled until a save for the new version is loaded.
            cmbPlayer.Enabled = saveChangesToolStripMenuItem.Enabled = exportToCSVToolStripMenuItem.Enabled = dgvList.Enabled = false;
            _ListTable.Clear();
            // The ID counter restarts at 1, as in UpdateList.
            _ListTable.Columns["ID"].AutoIncrementStep = -1;
            _ListTable.Columns["ID"].AutoIncrementSeed = -1;
            _ListTable.Columns["ID"].AutoIncrementStep = 1;
            _ListTable.Columns["ID"].AutoIncrementSeed = 1;
            _ListTable.DefaultView.Sort = String.Empty;
            cmbPlayer.Items.Clear();

            // The skill grid and labels are rebuilt for the new version's data.
            InitializeSkillTable();
            InitializeFormLabels();
            // true rebuilds the grade filter list, since the new version may have a different
            // grade list.
            UpdateGradesLabels(true);
        }

        #endregion Game Version

        #region Helper Methods

        private void LoadConfig()
        {
            // Reads the executable's own config file.
            _Config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            //Check for config (Mono reports HasFile even when the file is missing)
            if (!_Config.HasFile || !File.Exists(_Config.FilePath))
            {
                MessageBox.Show(FormStrings.msgConfigNotFound, FormStrings.msgError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Exit without the save prompt or SaveConfig, since there is no config to write.
                FormClosing -= MainForm_FormClosing;
                Application.Exit();
                return;
            }

            //Main form size
            if (!String.IsNullOrEmpty(_Config.AppSettings.Settings["FormWidth"]?.Value))
            { Width = Int32.Parse(_Config.AppSettings.Settings["FormWidth"].Value); }
            // Size and divider settings are optional; missing or empty ones keep the designer
            // values.
            if (!String.IsNullOrEmpty(_Config.AppSettings.Settings["FormHeight"]?.Value))
            { Height = Int32.Parse(_Config.AppSettings.Settings["FormHeight"].Value); }
            if (!String.IsNullOrEmpty(_Config.AppSettings.Settings["DividerPos"]?.Value))
            { splitContainer1.SplitterDistance = Int32.Parse(_Config.AppSettings.Settings["DividerPos"].Value); }

            //GUI lang (optional)
            if (!String.IsNullOrEmpty(_Config.AppSettings.Settings["GUILanguage"]?.Value))
            {
                // Values outside the enum match no case and leave the culture unchanged.
                switch ((LanguageForm.Language)Int32.Parse(_Config.AppSettings.Settings["GUILanguage"].Value))
                {
                    default: break;
                    case LanguageForm.Language.English: System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en"); break;
                    case LanguageForm.Language.Japanese: System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("ja"); break;
                    case LanguageForm.Language.Chinese: System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("zh-TW"); break;
                }
                // LoadConfig runs inside a BeginInvoke callback, whose culture changes end with it.
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            }

            //Data lang
            _DataLanguage = (LanguageForm.Language)Int32.Parse(_Config.AppSettings.Settings["DataLanguage"]?.Value ?? "1");

            //List layout
            if (_Config.AppSettings.Settings["ShowListOnRight"]?.Value == "1")
            { splitContainer1.Orientation = Orientation.Vertical; }

            // AutoBackup is on unless the key says exactly "0", including when it is missing.
            _AutoBackup = _Config.AppSettings.Settings["AutoBackup"]?.Value != "0";
            // A missing or empty Backups2Keep leaves 0, which keeps every backup.
            if (!String.IsNullOrEmpty(_Config.AppSettings.Settings["Backups2Keep"]?.Value))
            { _Backups2Keep = Int32.Parse(_Config.AppSettings.Settings["Backups2Keep"].Value); }

            //Game Version
            cmbVersion.SelectedIndex = Int32.Parse(_Config.AppSettings.Settings["GameVersion"]?.Value ?? "1") - 1;
            // The preview stays on unless the key says "0"; FormLoaded reads this flag after
            // LoadConfig.
            if (_Config.AppSettings.Settings["EnabledSkillLimitPreviewWindow"]?.Value == "0")
            { _EnableSkillLimitPreviewWindow = false; }
        }

        private void SaveConfig()
        {
            // Every key written here must already exist in the config file; the indexer returns
            // null for a missing one.
            _Config.AppSettings.Settings["FormWidth"].Value = Width.ToString();
            _Config.AppSettings.Settings["FormHeight"].Value = Height.ToString();
            _Config.AppSettings.Settings["DividerPos"].Value = splitContainer1.SplitterDistance.ToString();
            _Config.AppSettings.Settings["DataLanguage"].Value = ((Int32)_DataLanguage).ToString();
            _Config.AppSettings.Settings["AutoBackup"].Value = _AutoBackup ? "1" : "0";
            _Config.AppSettings.Settings["Backups2Keep"].Value = _Backups2Keep.ToString();
            _Config.AppSettings.Settings["GameVersion"].Value = ((Int32)GameData.Version).ToString();
            _Config.AppSettings.Settings["EnabledSkillLimitPreviewWindow"].Value = _EnableSkillLimitPreviewWindow ? "1" : "0";

            //Save config
            _Config.Save(ConfigurationSaveMode.Modified);

            // RefreshSection makes later ConfigurationManager reads pick up the saved values.
            ConfigurationManager.RefreshSection("appSettings");
        }

        //Prompt for save if GUI data is modified, returns dialogresult.cancel when user cancels
        private DialogResult PromptSaveCheck(String prompt = "", String title = "")
        {
            // Empty arguments fall back to the general save question and title.
            if (String.IsNullOrEmpty(prompt)) { prompt = FormStrings.msgSaveChangesQuestion; }
            if (String.IsNullOrEmpty(title)) { title = FormStrings.msgSaveCheck; }
            // With nothing modified no dialog is shown and No is returned.
            if (_IsModified)
            {
                DialogResult d = MessageBox.Show(prompt, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                if (d == DialogResult.Cancel) { return DialogResult.Cancel; }
                else if (d == DialogResult.Yes)
                {
                    //Save point here:
                    saveChangesToolStripMenuItem.PerformClick();
                    // Yes is returned after the save click runs, whatever the save reported.
                    return DialogResult.Yes;
                }
            }
            // Callers go on with their action for both No and Yes.
            return DialogResult.No;
        }

        //Check validity of talisman and set row colors according to result (red = skill exceeds limit); Also updates message if HasDecorations
        private void ValidateRow(DataGridViewRow row)
        {
            // Rows without Skill 1 are left as they are, with no check and no message change.
            if (String.IsNullOrEmpty(row.Cells["Skill 1"].Value as String)) { return; }

            // A grade combo showing Grades[2] gives selectedGrade 3; no match gives 0.
            Int32 selectedGrade = Array.FindIndex(GameData.Grades, x => x == row.Cells["Grade"].Value as String) + 1;
            Int32 selectedSlots = Array.FindIndex(GameData.Slots, x => x == row.Cells["Slots"].Value as String);
            Int32 selectedS1ID = GameData.GetSkillID((row.Cells["Skill 1"].Value as String));
            // An empty FormattedValue means the level cell holds no number, which counts as level
            // 0.
            Int32 selectedS1Level = String.IsNullOrEmpty(row.Cells["Level 1"].FormattedValue as String) ? 0 : (Int32)row.Cells["Level 1"].Value;
            Int32 selectedS2ID = String.IsNullOrEmpty(row.Cells["Skill 2"].Value as String) ? 0 : GameData.GetSkillID(row.Cells["Skill 2"].Value as String);
            Int32 selectedS2Level = String.IsNullOrEmpty(row.Cells["Level 2"].FormattedValue as String) ? 0 : (Int32)row.Cells["Level 2"].Value;

            // The caches keep the combo choices so dgvList_Sorted and UpdateGradesLabels can
            // restore them.
            row.Cells["Grade cache"].Value = selectedGrade - 1;
            row.Cells["Slots cache"].Value = selectedSlots;

            Talisman t = row.Cells["Object"].Value as Talisman;
            // A row added in the grid gets a Talisman here, so later code finds one.
            if (t == null) { row.Cells["Object"].Value = t = new Talisman(); }

            // The last argument of IsSkillValid is true for the first skill position and false for
            // the second.
            Boolean isSlotsValid = GameData.IsSlotsValid(selectedSlots, selectedGrade);
            Boolean isSkill1Valid = GameData.IsSkillValid(selectedS1ID, selectedS1Level, selectedGrade, true);
            Boolean isSkill2Valid = GameData.IsSkillValid(selectedS2ID, selectedS2Level, selectedGrade, false);

            //Valid situations
            if (isSlotsValid && isSkill1Valid && isSkill2Valid)
            {
                // All checks pass: styles are reset and the message shows only the decorations
                // note.
                row.Cells["Slots"].Style = row.Cells["Level 1"].Style = row.Cells["Level 2"].Style
                    = row.DataGridView.DefaultCellStyle;
                row.Cells["Message"].Value = t.HasDecorations ? FormStrings.msgHasDecorations : String.Empty;
                return;
            }

            //Change color if user is exceeding limits
            row.Cells["Level 1"].Style = isSkill1Valid ? row.DataGridView.DefaultCellStyle : new DataGridViewCellStyle() { ForeColor = Color.Red };
            // Only the level that fails turns red; the other keeps the default style.
            row.Cells["Level 2"].Style = isSkill2Valid ? row.DataGridView.DefaultCellStyle : new DataGridViewCellStyle() { ForeColor = Color.Red };

            //Create warning/error message
            String message = t.HasDecorations ? FormStrings.msgHasDecorations + " " : String.Empty;
            // One message covers both slots and levels; otherwise the one that failed is named,
            // after any decorations note.
            if (!isSlotsValid && (!isSkill1Valid || !isSkill2Valid))
            { message += FormStrings.msgSlotsAndLevelsExceedLimit; }
            else if (!isSlotsValid)
            { message += FormStrings.msgSlotsExceedLimit; }
            else if (!isSkill1Valid || !isSkill2Valid)
            { message += FormStrings.msgLevelsExceedLimit; }
            row.Cells["Message"].Value = message;
        }

        //LANGUAGE
        private void InitializeFormLabels()
        {
            // Sets every fixed label from FormStrings, so it is run again after a UI language
            // change.
            loadSaveDataToolStripMenuItem.Text = FormStrings.lblLoadData;
            // While no save is loaded, cmbPlayer shows one placeholder entry.
            if (!cmbPlayer.Enabled)
            {
                cmbPlayer.Items.Clear();
                cmbPlayer.Items.Add(FormStrings.cmbPlayerName);
                cmbPlayer.SelectedIndex = 0;
            }
            saveChangesToolStripMenuItem.Text = FormStrings.lblSaveData;
            exportToCSVToolStripMenuItem.Text = FormStrings.lblExportCSV;
            changeLanguageToolStripMenuItem.Text = FormStrings.lblChangeLanguage;
            aboutToolStripMenuItem.Text = FormStrings.lblAbout;

            lblFilter.Text = FormStrings.lblFilter;
            lblGradeFilter.Text = FormStrings.lblGrade;
            lblSkillPosFilter.Text = FormStrings.lblSkillPosition;
            chkAutoFilter.Text = FormStrings.lblAutoFilter;
            // Only the "any" entry is text here; the grade names come from UpdateGradesLabels.
            if (cmbGradeFilter.Items.Count > 0) { cmbGradeFilter.Items[0] = FormStrings.lblAnyGrade; }
            // The position filter is filled once and relabelled in place after that, keeping its
            // selection; its indexes 0, 1 and 2 mean any, first and second position.
            if (cmbSkillPosFilter.Items.Count == 0)
            {
                cmbSkillPosFilter.Items.AddRange(new String[] { FormStrings.lblAnySkillPosition, FormStrings.hdrSkill1, FormStrings.hdrSkill2 });
                cmbSkillPosFilter.SelectedIndex = 0;
            }
            else
            {
                cmbSkillPosFilter.Items[0] = FormStrings.lblAnySkillPosition;
                cmbSkillPosFilter.Items[1] = FormStrings.hdrSkill1;
                cmbSkillPosFilter.Items[2] = FormStrings.hdrSkill2;
            }
            // The tooltip text also follows the UI language.
            toolTip1.SetToolTip(chkAutoFilter, FormStrings.hlpAutoFilter);
        }

        private void InitializeSkillTable()
        {
            // Rows are rebuilt from GameData.SkillTable, whose size can change with the game
            // version.
            _SkillTable.Clear();
            Int32 rowCount = GameData.SkillTable.GetUpperBound(0) + 1;
            Int32 colCount = GameData.SkillTable.GetUpperBound(1) + 1;

            for (Int32 r = 0; r < rowCount; r++)
            {
                _SkillTable.Rows.Add(_SkillTable.NewRow());
                for (Int32 c = 0; c < colCount; c++)
                {
                    Int32 SkillID = GameData.SkillTable[r, c];
                    // Skill ID 0 gives an empty cell, which the click and hover handlers ignore.
                    _SkillTable.Rows[r][c] = SkillID == 0 ? String.Empty : GameData.GetSkillName(SkillID);
                }
            }
            // Mono sizes the columns only on a layout change, not when the names change.
            dgvSkills.AutoResizeColumns();
            // Headers go on after the rows exist, since they are set on row header cells.
            InitializeSkillTableHeaders();
        }

        private void InitializeSkillTableHeaders()
        {
            // Row headers label the first row of each skill group; the row numbers differ per
            // version and need the skill table to have that many rows.
            switch (GameData.Version)
            {
                case GameData.GameVersion.MHXX:
                    dgvSkills.TopLeftHeaderCell.Value = FormStrings.hdrCategory;
                    dgvSkills.Rows[0].HeaderCell.Value = FormStrings.hdrOffense;
                    dgvSkills.Rows[4].HeaderCell.Value = FormStrings.hdrMelee;
                    dgvSkills.Rows[5].HeaderCell.Value = FormStrings.hdrRanged;
                    dgvSkills.Rows[8].HeaderCell.Value = FormStrings.hdrSurvival;
                    dgvSkills.Rows[10].HeaderCell.Value = FormStrings.hdrParameter;
                    dgvSkills.Rows[11].HeaderCell.Value = FormStrings.hdrResistance;
                    dgvSkills.Rows[13].HeaderCell.Value = FormStrings.hdrItem;
                    dgvSkills.Rows[15].HeaderCell.Value = FormStrings.hdrQuest;
                    dgvSkills.Rows[17].HeaderCell.Value = FormStrings.hdrCombined;
                    dgvSkills.Rows[18].HeaderCell.Value = FormStrings.hdrVariant;
                    // The last group in the MHXX table gets a fixed label that is not translated.
                    dgvSkills.Rows[20].HeaderCell.Value = "NEW";
                    break;

                case GameData.GameVersion.MHX:
                    dgvSkills.TopLeftHeaderCell.Value = FormStrings.hdrCategory;
                    dgvSkills.Rows[0].HeaderCell.Value = FormStrings.hdrOffense;
                    dgvSkills.Rows[4].HeaderCell.Value = FormStrings.hdrMelee;
                    dgvSkills.Rows[5].HeaderCell.Value = FormStrings.hdrRanged;
                    dgvSkills.Rows[8].HeaderCell.Value = FormStrings.hdrSurvival;
                    dgvSkills.Rows[10].HeaderCell.Value = FormStrings.hdrParameter;
                    dgvSkills.Rows[11].HeaderCell.Value = FormStrings.hdrResistance;
                    dgvSkills.Rows[13].HeaderCell.Value = FormStrings.hdrItem;
                    dgvSkills.Rows[15].HeaderCell.Value = FormStrings.hdrQuest;
                    dgvSkills.Rows[17].HeaderCell.Value = FormStrings.hdrCombined;
                    dgvSkills.Rows[18].HeaderCell.Value = FormStrings.hdrVariant;
                    break;

                case GameData.GameVersion.MH4G:
                    dgvSkills.TopLeftHeaderCell.Value = FormStrings.hdrCategory;
                    dgvSkills.Rows[0].HeaderCell.Value = FormStrings.hdrOffense;
                    dgvSkills.Rows[3].HeaderCell.Value = FormStrings.hdrMelee;
                    dgvSkills.Rows[4].HeaderCell.Value = FormStrings.hdrRanged;
                    dgvSkills.Rows[7].HeaderCell.Value = FormStrings.hdrSurvival;
                    dgvSkills.Rows[9].HeaderCell.Value = FormStrings.hdrParameter;
                    dgvSkills.Rows[10].HeaderCell.Value = FormStrings.hdrResistance;
                    dgvSkills.Rows[12].HeaderCell.Value = FormStrings.hdrItem;
                    dgvSkills.Rows[14].HeaderCell.Value = FormStrings.hdrQuest;
                    dgvSkills.Rows[17].HeaderCell.Value = FormStrings.hdrCombined;
                    break;
            }
            return;
        }

        private void InitializeListTableHeaders()
        {
            // Header text follows FormStrings, so this runs again after a UI language change.
            dgvList.Columns["Grade"].HeaderText = FormStrings.hdrGrade;
            dgvList.Columns["Slots"].HeaderText = FormStrings.hdrSlots;
            dgvList.Columns["Skill 1"].HeaderText = FormStrings.hdrSkill1;
            dgvList.Columns["Level 1"].HeaderText = FormStrings.hdrLevel1;
            dgvList.Columns["Skill 2"].HeaderText = FormStrings.hdrSkill2;
            dgvList.Columns["Level 2"].HeaderText = FormStrings.hdrLevel2;
            dgvList.Columns["Message"].HeaderText = FormStrings.hdrMessage;
        }

        //Updates grades on all comboboxes (for language change)
        //Forcereset will reset the grade filter list
        private void UpdateGradesLabels(Boolean forceResetInGradeFilterList = false)
        {
            //Disable cell validation until after we're done changing DataSource so the updates aren't overwritten
            dgvList.CellValueChanged -= dgvList_CellValueChanged;
            //"Reset" datasource
            dgvList.Columns["Grade"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            (dgvList.Columns["Grade"] as DataGridViewComboBoxColumn).DataSource = null;
            // With the Grade column's DataSource detached, the cells can take grade names from the
            // new language before the new list is attached.
            foreach (DataGridViewRow datagridRow in dgvList.Rows)
            {
                // The new row has no cache values to restore.
                if (!datagridRow.IsNewRow)
                {
                    datagridRow.Cells["Grade"].Value = GameData.Grades[(Int32)datagridRow.Cells["Grade cache"].Value];
                    datagridRow.Cells["Slots"].Value = GameData.Slots[(Int32)datagridRow.Cells["Slots cache"].Value];

                    // UpdateSkillName maps a name already in the grid to its name in the current
                    // data language.
                    String skillName = datagridRow.Cells["Skill 1"].Value as String;
                    if (!String.IsNullOrEmpty(skillName))
                    { datagridRow.Cells["Skill 1"].Value = GameData.UpdateSkillName(skillName); }
                    skillName = datagridRow.Cells["Skill 2"].Value as String;
                    if (!String.IsNullOrEmpty(skillName))
                    { datagridRow.Cells["Skill 2"].Value = GameData.UpdateSkillName(skillName); }
                }
            }
            (dgvList.Columns["Grade"] as DataGridViewComboBoxColumn).DataSource = GameData.Grades;
            // Autosize comes back on once the new grade names are in place.
            dgvList.Columns["Grade"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dgvList.CellValueChanged += dgvList_CellValueChanged;

            // Rebuilt on a version change or on first use; otherwise items are renamed in place so
            // the current selection stays.
            if (forceResetInGradeFilterList || cmbGradeFilter.Items.Count == 0)
            {
                cmbGradeFilter.Items.Clear();
                cmbGradeFilter.Items.Add(FormStrings.lblAnyGrade);
                cmbGradeFilter.Items.AddRange(GameData.Grades);
                cmbGradeFilter.SelectedIndex = 0;
            }
            else
            {
                // Item i + 1 is Grades[i], because item 0 is the "any" entry.
                cmbGradeFilter.Items[0] = FormStrings.lblAnyGrade;
                for (Int32 i = 0; i < GameData.Grades.Length; i++)
                { cmbGradeFilter.Items[i + 1] = GameData.Grades[i]; }
            }
            return;
        }

        //Even though these are called UpdateFilters(), they also automatically filter grades/skillpos filter.
        private void UpdateFilters()
        {
            // Reads the first selected cell; dgvList_SelectionChanged only starts the timer when
            // one exists.
            DataGridViewCell selectedCell = dgvList.SelectedCells[0];
            // The row's grade index plus 1 picks the filter entry; a grade not found gives -1 + 1
            // = 0, the "any" entry.
            cmbGradeFilter.SelectedIndex = Array.FindIndex(GameData.Grades, x => x == selectedCell.OwningRow.Cells["Grade"].Value as String) + 1;
            Int32 skill1Index = dgvList.Columns["Skill 1"].Index;
            Int32 skill2Index = dgvList.Columns["Skill 2"].Index;
            // The Skill 1 or Level 1 column selects position 1, Skill 2 or Level 2 position 2, any
            // other column position 0. Each SelectedIndex change reruns
            // cmbFilter_SelectedIndexChanged.
            if (selectedCell.ColumnIndex == skill1Index || selectedCell.ColumnIndex == skill1Index + 1)
            { cmbSkillPosFilter.SelectedIndex = 1; return; }
            else if (selectedCell.ColumnIndex == skill2Index || selectedCell.ColumnIndex == skill2Index + 1)
            { cmbSkillPosFilter.SelectedIndex = 2; return; }
            cmbSkillPosFilter.SelectedIndex = 0;
        }

        #endregion Helper Methods

        #region Designer Code

        /// <summary>
        /// Holds the tooltip and timer so Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the component container, then the form.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. dgvList is created as ListDataGridView, and dgvList,
        /// cmbPlayer, Save and Export start disabled until a save file is loaded.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            menuStrip1 = new MenuStrip();
            loadSaveDataToolStripMenuItem = new ToolStripMenuItem();
            cmbPlayer = new ToolStripComboBox();
            saveChangesToolStripMenuItem = new ToolStripMenuItem();
            exportToCSVToolStripMenuItem = new ToolStripMenuItem();
            changeLanguageToolStripMenuItem = new ToolStripMenuItem();
            aboutToolStripMenuItem = new ToolStripMenuItem();
            debugToolStripMenuItem = new ToolStripMenuItem();
            debugAddAllSkillsToolStripMenuItem = new ToolStripMenuItem();
            debugAddTestTalismansToolStripMenuItem = new ToolStripMenuItem();
            debugClearTalismansToolStripMenuItem = new ToolStripMenuItem();
            debugAddAllMaxTalismansToolStripMenuItem = new ToolStripMenuItem();
            debugAddAllOverMaxTalismansToolStripMenuItem = new ToolStripMenuItem();
            debugAddAndSaveTalismansToolStripMenuItem = new ToolStripMenuItem();
            cmbVersion = new ToolStripComboBox();
            splitContainer1 = new SplitContainer();
            tableLayoutPanel1 = new TableLayoutPanel();
            dgvSkills = new DataGridView();
            panel1 = new Panel();
            chkAutoFilter = new CheckBox();
            lblSkillPosFilter = new Label();
            cmbSkillPosFilter = new ComboBox();
            lblGradeFilter = new Label();
            lblFilter = new Label();
            cmbGradeFilter = new ComboBox();
            dgvList = new ListDataGridView();
            toolTip1 = new ToolTip(components);
            tmrTalismanListSelectionChangedDelay = new Timer(components);
            menuStrip1.SuspendLayout();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)dgvSkills).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize)dgvList).BeginInit();
            SuspendLayout();
            // 
            // menuStrip1
            // 
            menuStrip1.ImageScalingSize = new Size(20, 20);
            menuStrip1.Items.AddRange(new ToolStripItem[] { loadSaveDataToolStripMenuItem, cmbPlayer, saveChangesToolStripMenuItem, exportToCSVToolStripMenuItem, changeLanguageToolStripMenuItem, aboutToolStripMenuItem, debugToolStripMenuItem, cmbVersion });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(814, 27);
            menuStrip1.TabIndex = 0;
            menuStrip1.Text = "menuStrip1";
            menuStrip1.MenuActivate += menuStrip1_MenuActivate;
            // 
            // loadSaveDataToolStripMenuItem
            // 
            loadSaveDataToolStripMenuItem.Name = "loadSaveDataToolStripMenuItem";
            loadSaveDataToolStripMenuItem.Size = new Size(99, 23);
            loadSaveDataToolStripMenuItem.Text = "Load Save Data";
            loadSaveDataToolStripMenuItem.Click += loadSaveDataToolStripMenuItem_Click;
            // 
            // cmbPlayer
            // 
            cmbPlayer.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPlayer.Enabled = false;
            cmbPlayer.ForeColor = SystemColors.WindowText;
            cmbPlayer.Name = "cmbPlayer";
            cmbPlayer.Size = new Size(121, 23);
            cmbPlayer.SelectedIndexChanged += cmbPlayer_SelectedIndexChanged;
            // 
            // saveChangesToolStripMenuItem
            // 
            saveChangesToolStripMenuItem.Enabled = false;
            saveChangesToolStripMenuItem.Name = "saveChangesToolStripMenuItem";
            saveChangesToolStripMenuItem.Size = new Size(92, 23);
            saveChangesToolStripMenuItem.Text = "Save Changes";
            saveChangesToolStripMenuItem.Click += saveChangesToolStripMenuItem_Click;
            // 
            // exportToCSVToolStripMenuItem
            // 
            exportToCSVToolStripMenuItem.Enabled = false;
            exportToCSVToolStripMenuItem.Name = "exportToCSVToolStripMenuItem";
            exportToCSVToolStripMenuItem.Size = new Size(92, 23);
            exportToCSVToolStripMenuItem.Text = "Export To CSV";
            exportToCSVToolStripMenuItem.Click += exportToCSVToolStripMenuItem_Click;
            // 
            // changeLanguageToolStripMenuItem
            // 
            changeLanguageToolStripMenuItem.Name = "changeLanguageToolStripMenuItem";
            changeLanguageToolStripMenuItem.Size = new Size(115, 23);
            changeLanguageToolStripMenuItem.Text = "Change Language";
            changeLanguageToolStripMenuItem.Click += changeLanguageToolStripMenuItem_Click;
            // 
            // aboutToolStripMenuItem
            // 
            aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            aboutToolStripMenuItem.Size = new Size(52, 23);
            aboutToolStripMenuItem.Text = "About";
            aboutToolStripMenuItem.Click += aboutToolStripMenuItem_Click;
            // 
            // debugToolStripMenuItem
            // 
            debugToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { debugAddAllSkillsToolStripMenuItem, debugAddTestTalismansToolStripMenuItem, debugClearTalismansToolStripMenuItem, debugAddAllMaxTalismansToolStripMenuItem, debugAddAllOverMaxTalismansToolStripMenuItem, debugAddAndSaveTalismansToolStripMenuItem });
            debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            debugToolStripMenuItem.Size = new Size(54, 23);
            debugToolStripMenuItem.Text = "Debug";
            // 
            // debugAddAllSkillsToolStripMenuItem
            // 
            debugAddAllSkillsToolStripMenuItem.Name = "debugAddAllSkillsToolStripMenuItem";
            debugAddAllSkillsToolStripMenuItem.Size = new Size(220, 22);
            debugAddAllSkillsToolStripMenuItem.Text = "Add All Skills";
            debugAddAllSkillsToolStripMenuItem.Click += debugAddAllSkillsToolStripMenuItem_Click;
            // 
            // debugAddTestTalismansToolStripMenuItem
            // 
            debugAddTestTalismansToolStripMenuItem.Name = "debugAddTestTalismansToolStripMenuItem";
            debugAddTestTalismansToolStripMenuItem.Size = new Size(220, 22);
            debugAddTestTalismansToolStripMenuItem.Text = "Add Test Talismans";
            debugAddTestTalismansToolStripMenuItem.Click += debugAddTestTalismansToolStripMenuItem_Click;
            // 
            // debugClearTalismansToolStripMenuItem
            // 
            debugClearTalismansToolStripMenuItem.Name = "debugClearTalismansToolStripMenuItem";
            debugClearTalismansToolStripMenuItem.Size = new Size(220, 22);
            debugClearTalismansToolStripMenuItem.Text = "Clear Talismans";
            debugClearTalismansToolStripMenuItem.Click += debugClearTalismansToolStripMenuItem_Click;
            // 
            // debugAddAllMaxTalismansToolStripMenuItem
            // 
            debugAddAllMaxTalismansToolStripMenuItem.Name = "debugAddAllMaxTalismansToolStripMenuItem";
            debugAddAllMaxTalismansToolStripMenuItem.Size = new Size(220, 22);
            debugAddAllMaxTalismansToolStripMenuItem.Text = "Add All Max Talismans";
            debugAddAllMaxTalismansToolStripMenuItem.Click += debugAddAllMaxTalismansToolStripMenuItem_Click;
            // 
            // debugAddAllOverMaxTalismansToolStripMenuItem
            // 
            debugAddAllOverMaxTalismansToolStripMenuItem.Name = "debugAddAllOverMaxTalismansToolStripMenuItem";
            debugAddAllOverMaxTalismansToolStripMenuItem.Size = new Size(220, 22);
            debugAddAllOverMaxTalismansToolStripMenuItem.Text = "Add All Over Max Talismans";
            debugAddAllOverMaxTalismansToolStripMenuItem.Click += debugAddAllOverMaxTalismansToolStripMenuItem_Click;
            // 
            // debugAddAndSaveTalismansToolStripMenuItem
            // 
            debugAddAndSaveTalismansToolStripMenuItem.Name = "debugAddAndSaveTalismansToolStripMenuItem";
            debugAddAndSaveTalismansToolStripMenuItem.Size = new Size(220, 22);
            debugAddAndSaveTalismansToolStripMenuItem.Text = "Add And Save Talismans";
            debugAddAndSaveTalismansToolStripMenuItem.Click += debugAddAndSaveTalismansToolStripMenuItem_Click;
            // 
            // cmbVersion
            // 
            cmbVersion.Alignment = ToolStripItemAlignment.Right;
            cmbVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbVersion.FlatStyle = FlatStyle.Standard;
            cmbVersion.Name = "cmbVersion";
            cmbVersion.Size = new Size(98, 23);
            cmbVersion.SelectedIndexChanged += cmbVersion_SelectedIndexChanged;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 27);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(tableLayoutPanel1);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(dgvList);
            splitContainer1.Size = new Size(814, 679);
            splitContainer1.SplitterDistance = 494;
            splitContainer1.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(dgvSkills, 0, 0);
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.Size = new Size(814, 494);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // dgvSkills
            // 
            dgvSkills.AllowUserToAddRows = false;
            dgvSkills.AllowUserToDeleteRows = false;
            dgvSkills.AllowUserToResizeColumns = false;
            dgvSkills.AllowUserToResizeRows = false;
            dgvSkills.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvSkills.Dock = DockStyle.Fill;
            dgvSkills.Location = new Point(0, 0);
            dgvSkills.Margin = new Padding(0);
            dgvSkills.MultiSelect = false;
            dgvSkills.Name = "dgvSkills";
            dgvSkills.ReadOnly = true;
            dgvSkills.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvSkills.Size = new Size(814, 464);
            dgvSkills.TabIndex = 0;
            dgvSkills.CellClick += dgvSkills_CellClick;
            dgvSkills.MouseLeave += dgvSkills_MouseLeave;
            // 
            // panel1
            // 
            panel1.Controls.Add(chkAutoFilter);
            panel1.Controls.Add(lblSkillPosFilter);
            panel1.Controls.Add(cmbSkillPosFilter);
            panel1.Controls.Add(lblGradeFilter);
            panel1.Controls.Add(lblFilter);
            panel1.Controls.Add(cmbGradeFilter);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 464);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(814, 30);
            panel1.TabIndex = 1;
            // 
            // chkAutoFilter
            // 
            chkAutoFilter.AutoSize = true;
            chkAutoFilter.Location = new Point(475, 7);
            chkAutoFilter.Name = "chkAutoFilter";
            chkAutoFilter.Size = new Size(73, 17);
            chkAutoFilter.TabIndex = 5;
            chkAutoFilter.Text = "Auto Filter";
            chkAutoFilter.UseVisualStyleBackColor = true;
            chkAutoFilter.CheckedChanged += chkAutoFilter_CheckedChanged;
            // 
            // lblSkillPosFilter
            // 
            lblSkillPosFilter.Location = new Point(262, 3);
            lblSkillPosFilter.Name = "lblSkillPosFilter";
            lblSkillPosFilter.Size = new Size(80, 23);
            lblSkillPosFilter.TabIndex = 4;
            lblSkillPosFilter.Text = "Skill Position:";
            lblSkillPosFilter.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cmbSkillPosFilter
            // 
            cmbSkillPosFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSkillPosFilter.FormattingEnabled = true;
            cmbSkillPosFilter.Location = new Point(348, 5);
            cmbSkillPosFilter.Name = "cmbSkillPosFilter";
            cmbSkillPosFilter.Size = new Size(121, 21);
            cmbSkillPosFilter.TabIndex = 3;
            cmbSkillPosFilter.SelectedIndexChanged += cmbFilter_SelectedIndexChanged;
            // 
            // lblGradeFilter
            // 
            lblGradeFilter.Location = new Point(69, 3);
            lblGradeFilter.Name = "lblGradeFilter";
            lblGradeFilter.Size = new Size(60, 23);
            lblGradeFilter.TabIndex = 2;
            lblGradeFilter.Text = "Grade:";
            lblGradeFilter.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblFilter
            // 
            lblFilter.BorderStyle = BorderStyle.FixedSingle;
            lblFilter.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            lblFilter.Location = new Point(3, 4);
            lblFilter.Name = "lblFilter";
            lblFilter.Size = new Size(60, 23);
            lblFilter.TabIndex = 1;
            lblFilter.Text = "Filter:";
            lblFilter.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cmbGradeFilter
            // 
            cmbGradeFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbGradeFilter.FormattingEnabled = true;
            cmbGradeFilter.Location = new Point(135, 5);
            cmbGradeFilter.Name = "cmbGradeFilter";
            cmbGradeFilter.Size = new Size(121, 21);
            cmbGradeFilter.TabIndex = 0;
            cmbGradeFilter.SelectedIndexChanged += cmbFilter_SelectedIndexChanged;
            // 
            // dgvList
            // 
            dgvList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvList.Dock = DockStyle.Fill;
            dgvList.Enabled = false;
            dgvList.Location = new Point(0, 0);
            dgvList.MultiSelect = false;
            dgvList.Name = "dgvList";
            dgvList.Size = new Size(814, 181);
            dgvList.TabIndex = 0;
            dgvList.CellMouseDown += dgvList_CellMouseDown;
            dgvList.CellValueChanged += dgvList_CellValueChanged;
            dgvList.ColumnHeaderMouseClick += dgvList_ColumnHeaderMouseClick;
            dgvList.CurrentCellDirtyStateChanged += dgvList_CurrentCellDirtyStateChanged;
            dgvList.DataError += dgvList_DataError;
            dgvList.SelectionChanged += dgvList_SelectionChanged;
            dgvList.Sorted += dgvList_Sorted;
            dgvList.UserAddedRow += dgvList_UserAddedRow;
            dgvList.UserDeletedRow += dgvList_UserDeletedRow;
            // 
            // tmrTalismanListSelectionChangedDelay
            // 
            tmrTalismanListSelectionChangedDelay.Tick += tmrTalismanListSelectionChangedDelay_Tick;
            // 
            // MainForm
            // 
            AllowDrop = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(814, 706);
            Controls.Add(splitContainer1);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
            MinimumSize = new Size(699, 499);
            Name = "MainForm";
            Text = "MHX Talisman Editor";
            FormClosing += MainForm_FormClosing;
            Load += MainForm_Load;
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)dgvSkills).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)dgvList).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private MenuStrip menuStrip1;
        private ToolStripMenuItem loadSaveDataToolStripMenuItem;
        private ToolStripMenuItem saveChangesToolStripMenuItem;
        private ToolStripMenuItem exportToCSVToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem changeLanguageToolStripMenuItem;
        private ToolStripMenuItem debugToolStripMenuItem;
        private ToolStripMenuItem debugAddAllSkillsToolStripMenuItem;
        private ToolStripMenuItem debugAddTestTalismansToolStripMenuItem;
        private ToolStripMenuItem debugClearTalismansToolStripMenuItem;
        private ToolStripMenuItem debugAddAllMaxTalismansToolStripMenuItem;
        private ToolStripMenuItem debugAddAllOverMaxTalismansToolStripMenuItem;
        private ToolStripMenuItem debugAddAndSaveTalismansToolStripMenuItem;
        private ToolStripComboBox cmbPlayer;
        private SplitContainer splitContainer1;
        private DataGridView dgvSkills;
        /// <summary>
        /// Declared as DataGridView but created as ListDataGridView, so that class's overrides
        /// apply.
        /// </summary>
        private DataGridView dgvList;
        private ToolStripComboBox cmbVersion;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Label lblSkillPosFilter;
        private ComboBox cmbSkillPosFilter;
        private Label lblGradeFilter;
        private Label lblFilter;
        private ComboBox cmbGradeFilter;
        private CheckBox chkAutoFilter;
        private ToolTip toolTip1;

        /// <summary>
        /// Mends two Mono DataGridView faults for dgvList.
        /// </summary>
        private class ListDataGridView : DataGridView
        {
            /// <summary>
            /// Mono calls this whenever the current cell enters the new row. Its own version adds a
            /// pending row to the bound table, which puts the grid rows out of step with
            /// _ListTable, so rows are only added through _ListTable here. Entering the new row
            /// has also moved the binding position, and with it the current cell, back to the last
            /// row, so the current cell is put back into the new row.
            /// </summary>
            protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
            {
                // The current cell is moved only when it sits outside the row that was entered.
                if (CurrentCell != null && CurrentCell.OwningRow != e.Row)
                { CurrentCell = e.Row.Cells[CurrentCell.ColumnIndex]; }
                // An edit ended in the new row leaves that row behind as a grid row that _ListTable
                // does not hold before Mono enters a new one. Mono goes on using the row indexes it
                // holds after this call returns, so such rows are removed once it is done.
                BeginInvoke(new MethodInvoker(RemoveUnboundRows));
            }

            /// <summary>
            /// Removes grid rows that are neither the new row nor bound to a DataRow in _ListTable.
            /// </summary>
            private void RemoveUnboundRows()
            {
                // ToList takes a snapshot first, so removing rows does not change the sequence
                // being read.
                Rows.Cast<DataGridViewRow>().Where(x => !x.IsNewRow && x.DataBoundItem == null).ToList().ForEach(Rows.Remove);
                // Setting the current cell again renews the address that Mono keeps for it.
                if (CurrentCell != null) { CurrentCell = CurrentCell; }
            }

            /// <summary>
            /// Mono removes the selected rows on Delete without raising UserDeletedRow.
            /// </summary>
            protected override Boolean ProcessDataGridViewKey(KeyEventArgs e)
            {
                // The selected rows are copied before the key is handled, since deleted rows leave
                // SelectedRows.
                List<DataGridViewRow> rows = SelectedRows.Cast<DataGridViewRow>().ToList();
                Boolean processed = base.ProcessDataGridViewKey(e);
                // Each copied row no longer in Rows raises UserDeletedRow, which reaches
                // dgvList_UserDeletedRow and marks the list as modified.
                rows.Where(x => !Rows.Contains(x)).ToList().ForEach(x => OnUserDeletedRow(new DataGridViewRowEventArgs(x)));
                // The base result is passed on, so the key counts as handled or not as the base
                // grid decided.
                return processed;
            }
        }

        #endregion Designer Code
    }
}
