/*
 * Shows a small borderless popup near the mouse cursor that lists, for one skill, the level range
 * each grade allows for skill 1 and skill 2. UpdateGradesList must run first: it builds one grid
 * row per grade and sizes the form to fit. UpdateDisplayedSkill then writes into those rows by
 * index. UpdateLocation moves the window beside the cursor, the window hides itself when the
 * pointer enters it, and CreateParams and ShowWithoutActivation keep it from taking focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MHX_Talisman_Editor
{
    public class SkillLimitDisplayForm : Form
    {
        private IContainer components;
        private DataGridView dgvSkillLimits;
        private GroupBox grpSkill;

        private DataGridViewTextBoxColumn Grade;
        private DataGridViewTextBoxColumn Limit1;
        private DataGridViewTextBoxColumn Limit2;

        /// <summary>
        /// Pixels added to both cursor coordinates, so the popup appears beside the pointer instead
        /// of under it, where MouseEnter would hide it at once.
        /// </summary>
        private const int CURSOR_OFFSET = 15;

        public SkillLimitDisplayForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Together with WS_EX_NOACTIVATE below, this makes showing the form leave focus on the
        /// window that was active.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x08000000 | 0x00000080 | 0x00000008; // Turn on WS_EX_NOACTIVATE, WS_EX_TOOLWINDOW & WS_EX_TOPMOST
                return cp;
            }
        }

        private void SkillLimitDisplayForm_MouseEnter(object sender, EventArgs e)
        {
            // Hide on mouse over
            Hide();
        }

        /// <summary>
        /// UpdateLabels
        /// </summary>
        public void UpdateLabels()
        {
            // Columns are found by Name, so these keys must match the names set in
            // InitializeComponent.
            dgvSkillLimits.Columns["Grade"].HeaderText = FormStrings.hdrGrade;
            dgvSkillLimits.Columns["Limit1"].HeaderText = FormStrings.hdrSkill1Limit;
            dgvSkillLimits.Columns["Limit2"].HeaderText = FormStrings.hdrSkill2Limit;
        }

        /// <summary>
        /// UpdateGradesList
        /// </summary>
        public void UpdateGradesList()
        {
            // Rebuilds the rows from scratch so their count equals GameData.Grades, which
            // UpdateDisplayedSkill relies on.
            dgvSkillLimits.Rows.Clear();
            foreach (string grade in GameData.Grades)
            {
                dgvSkillLimits.Rows.Add(grade, string.Empty, string.Empty);
            }
            dgvSkillLimits.ClearSelection();
            UpdateFormSize();
        }

        /// <summary>
        /// UpdateLocation - To cursor
        /// </summary>
        public void UpdateLocation()
        {
            Location = new Point(Cursor.Position.X + CURSOR_OFFSET, Cursor.Position.Y + CURSOR_OFFSET);
        }

        /// <summary>
        /// UpdateDisplayedSkill
        /// </summary>
        /// <param name="skillID">byte</param>
        public void UpdateDisplayedSkill(int skillID)
        {
            // Display skill name
            grpSkill.Text = GameData.GetSkillName(skillID);

            // Each inner array holds the lower and upper bounds for skill 1 and then for skill 2;
            // a 0/0 pair means that grade has no range.
            int[][] limits = GameData.GetSkillLimits(skillID);

            // Iterate trough grades
            for (int i = 0; i <= limits.GetUpperBound(0); i++)
            {
                // Get values
                int LowerRange = limits[i][0];
                int UpperRange = limits[i][1];

                int LowerRange2 = limits[i][2];
                int UpperRange2 = limits[i][3];

                // Row i must exist, so limits cannot have more entries than there are grade rows;
                // any extra entry throws.
                DataGridViewRow row = dgvSkillLimits.Rows[i];

                // Null values
                if (LowerRange == 0 && UpperRange == 0)
                {
                    // Normal
                    row.Cells[1].Style = new DataGridViewCellStyle()
                    {
                        BackColor = Color.LightGray
                    };
                    row.Cells[1].Value = string.Empty;
                }
                else
                {
                    // Normal
                    row.Cells[1].Style = row.DefaultCellStyle;
                    // Example: limits {2, 5, 0, 0} show "2 ~ 5" in the skill 1 column and a gray
                    // empty cell for skill 2.
                    row.Cells[1].Value = string.Format("{0} ~ {1}", LowerRange, UpperRange);
                }

                // Null values
                if (LowerRange2 == 0 && UpperRange2 == 0)
                {
                    // Normal
                    row.Cells[2].Style = new DataGridViewCellStyle()
                    {
                        BackColor = Color.LightGray
                    };
                    row.Cells[2].Value = string.Empty;
                }
                else
                {
                    // Normal
                    row.Cells[2].Style = row.DefaultCellStyle;
                    row.Cells[2].Value = string.Format("{0} ~ {1}", LowerRange2, UpperRange2);
                }
            }
        }

        /// <summary>
        /// UpdateFormSize - Adjusts the form size based on contents
        /// </summary>
        private void UpdateFormSize()
        {
            // The grid has no scroll bars, so the form is sized to fit every visible column and
            // row.
            // Summed here, since Mono's GetColumnsWidth always returns 0.
            Width = dgvSkillLimits.Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).Sum(x => x.Width) + 10; // (+3 Padding | +7 Borders )

            // The height covers all visible rows, because the grid has ScrollBars set to None and
            // cannot scroll to hidden ones.
            Height = dgvSkillLimits.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + 42;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgvSkillLimits = new System.Windows.Forms.DataGridView();
            this.Grade = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Limit1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Limit2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpSkill = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSkillLimits)).BeginInit();
            this.grpSkill.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvSkillLimits
            // 
            this.dgvSkillLimits.AllowUserToAddRows = false;
            this.dgvSkillLimits.AllowUserToDeleteRows = false;
            this.dgvSkillLimits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvSkillLimits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Grade,
            this.Limit1,
            this.Limit2});
            this.dgvSkillLimits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSkillLimits.Location = new System.Drawing.Point(3, 16);
            this.dgvSkillLimits.Name = "dgvSkillLimits";
            this.dgvSkillLimits.ReadOnly = true;
            this.dgvSkillLimits.RowHeadersVisible = false;
            this.dgvSkillLimits.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvSkillLimits.Size = new System.Drawing.Size(278, 242);
            this.dgvSkillLimits.TabIndex = 0;
            // 
            // Grade
            // 
            this.Grade.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Grade.FillWeight = 90F;
            this.Grade.HeaderText = "Grade";
            this.Grade.Name = "Grade";
            this.Grade.ReadOnly = true;
            this.Grade.Width = 61;
            // 
            // Limit1
            // 
            this.Limit1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Limit1.HeaderText = "Skill 1 Limit";
            this.Limit1.Name = "Limit1";
            this.Limit1.ReadOnly = true;
            this.Limit1.Width = 84;
            // 
            // Limit2
            // 
            this.Limit2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Limit2.HeaderText = "Skill 2 Limit";
            this.Limit2.Name = "Limit2";
            this.Limit2.ReadOnly = true;
            this.Limit2.Width = 84;
            // 
            // grpSkill
            // 
            this.grpSkill.Controls.Add(this.dgvSkillLimits);
            this.grpSkill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSkill.Location = new System.Drawing.Point(0, 0);
            this.grpSkill.Name = "grpSkill";
            this.grpSkill.Size = new System.Drawing.Size(284, 261);
            this.grpSkill.TabIndex = 1;
            this.grpSkill.TabStop = false;
            this.grpSkill.Text = "groupBox1";
            // 
            // SkillLimitDisplayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.grpSkill);
            this.DoubleBuffered = true;
            this.Enabled = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SkillLimitDisplayForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SkillLimitDisplayForm";
            this.MouseEnter += new System.EventHandler(this.SkillLimitDisplayForm_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSkillLimits)).EndInit();
            this.grpSkill.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
