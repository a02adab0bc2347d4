/*
 * Drives MainForm through its controls and menus, and reaches private fields and handlers by
 * reflection. Each scenario runs in a new AppDomain whose config file is a temp copy of
 * Shipped.config, so every run starts from the shipped settings, and whatever the form writes on
 * close can be read from that copy afterwards. Start pumps messages until loading finishes, and
 * AnswerDialog answers modal dialogs that would otherwise block the click that opened them.
 * Failures come back from the other domain as text.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MHX_Talisman_Editor.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Runs a check in another application domain and hands back what it threw as text,
        /// since xunit's assertion exceptions do not cross domains.
        /// </summary>
        [Serializable]
        private class Check
        {
            /// <summary>
            /// Check is serializable, so the delegate must point at a static method for DoCallBack
            /// to carry it into the other domain.
            /// </summary>
            private readonly Action _Action;

            public Check(Action action)
            {
                _Action = action;
            }

            public void Run()
            {
                // The exception text goes into the domain's data slot "failure", which
                // RunWithShippedConfig reads after DoCallBack returns.
                try { _Action(); }
                catch (Exception x) { AppDomain.CurrentDomain.SetData("failure", x.ToString()); }
            }
        }

        /// <summary>
        /// Runs check in a fresh application domain whose config file is a copy of the shipped
        /// one (with the given GUILanguage, or without the key when it is null), as the program
        /// reads it beside its exe, and returns the path of that copy.
        /// </summary>
        private static string RunWithShippedConfig(Action check, string guiLanguage = "")
        {
            string configFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            // The default "" writes the shipped empty entry back unchanged, a value sets it, and
            // null removes the element so the program has to add the key itself.
            File.WriteAllText(configFile, File.ReadAllText("Shipped.config").Replace("<add key=\"GUILanguage\" value=\"\" />", guiLanguage == null ? "" : $"<add key=\"GUILanguage\" value=\"{guiLanguage}\" />"));
            // The same ApplicationBase lets the new domain load these assemblies, and
            // ConfigurationFile makes its ConfigurationManager read the copy.
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile };
            AppDomain domain = AppDomain.CreateDomain("MainForm", null, setup);
            try
            {
                domain.DoCallBack(new Check(check).Run);
                string failure = domain.GetData("failure") as string;
                // The failure text becomes the assertion message, so the stack trace from the
                // other domain shows up in the test result.
                Assert.True(failure == null, failure);
            }
            finally { AppDomain.Unload(domain); }
            // The copy is not deleted here, because callers open it to check what the form saved.
            return configFile;
        }

        /// <summary>
        /// Shows MainForm as the program starts it and waits until it has finished loading.
        /// </summary>
        private static MainForm Start()
        {
            MainForm form = new MainForm();
            form.Show();
            DateTime deadline = DateTime.Now.AddSeconds(30);
            // The loop waits until message processing has filled the grade filter, or until 30
            // seconds have passed, and the DoEvents after it handles whatever is still queued.
            while (Find<ComboBox>(form, "cmbGradeFilter").Items.Count == 0 && DateTime.Now < deadline) { Application.DoEvents(); }
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Answers the next dialog that the program shows, as the user would.
        /// </summary>
        private static void AnswerDialog(Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread inside the modal dialog's message loop,
            // so it can answer a dialog opened by a PerformClick that has not yet returned.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
                if (dialog == null) { return; }
                // The timer is disposed before answering, so it answers only one dialog.
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        private static object GetField(MainForm form, string name)
        {
            // Fields are found by name at run time, so renaming one in MainForm breaks these tests
            // only when they run.
            return typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void ClickSkill(MainForm form, int row, int column)
        {
            // DataGridViewCellEventArgs takes the column first, so this helper swaps its row and
            // column arguments. The handler gets a null sender.
            typeof(MainForm).GetMethod("dgvSkills_CellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, new DataGridViewCellEventArgs(column, row) });
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // The search goes into nested controls, and Single fails if the name matches no
            // control or more than one.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void StartAndClose()
        {
            MainForm form = Start();

            DataGridView skills = Find<DataGridView>(form, "dgvSkills");
            Assert.Equal("溜め短縮", skills.Rows[0].Cells[0].Value);
            Assert.Equal("Offense", skills.Rows[0].HeaderCell.Value);
            ComboBox grades = Find<ComboBox>(form, "cmbGradeFilter");
            // The 10 MHXX grades plus a leading item, which is why the first grade sits at index
            // 1.
            Assert.Equal(11, grades.Items.Count);
            Assert.Equal("兵士の護石", grades.Items[1]);

            // The width is set before Close so that closing writes 900 into FormWidth.
            form.Width = 900;
            form.Close();
        }

        [Fact]
        public void StartFillsSkillGridAndGradeFilterAndCloseStoresSettings()
        {
            string configFile = RunWithShippedConfig(StartAndClose);

            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFile }, ConfigurationUserLevel.None);
            Assert.Equal("900", config.AppSettings.Settings["FormWidth"].Value);
            Assert.Equal("1", config.AppSettings.Settings["GameVersion"].Value);
        }

        private static void SwitchToMHX()
        {
            MainForm form = Start();

            ((ToolStripComboBox)form.MainMenuStrip.Items["cmbVersion"]).SelectedIndex = 1;

            // After the switch, the first grid cell holds the name of the first MHX table entry,
            // and the grade filter drops to 7 grades plus the leading item.
            Assert.Equal(GameData.GetSkillName(GameData.MHXSkillTable[0, 0]), Find<DataGridView>(form, "dgvSkills").Rows[0].Cells[0].Value);
            Assert.Equal(8, Find<ComboBox>(form, "cmbGradeFilter").Items.Count);
            // The stored UI language still holds after start.
            Assert.Equal("フィルター:", Find<Label>(form, "lblFilter").Text);
            form.Dispose();
        }

        [Fact]
        public void VersionSwitchReloadsGridInStoredLanguage()
        {
            // "1" is the index of Japanese in LanguageForm.Language.
            RunWithShippedConfig(SwitchToMHX, "1");
        }

        private static void ListCharmsAndAddOne()
        {
            MainForm form = Start();
            // A parser over the synthetic save goes straight into the private field, so no file
            // dialog is needed.
            BinaryParser parser = new MHXXBinaryParser(ParserTests.BuildThreeCharacterSave(25326, 2000, 0x02, out int firstSlot));
            typeof(MainForm).GetField("_BinaryParser", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, parser);
            DataGridView list = Find<DataGridView>(form, "dgvList");
            ToolStripComboBox player = (ToolStripComboBox)form.MainMenuStrip.Items["cmbPlayer"];

            // As Load Save Data goes on once the file is read.
            ToolStripMenuItem save = (ToolStripMenuItem)form.MainMenuStrip.Items["saveChangesToolStripMenuItem"];
            player.Enabled = list.Enabled = save.Enabled = true;
            player.Items.Clear();
            player.Items.AddRange(parser.GetCharacterNames());
            // Index 1 is the second character, the only one whose block holds the charm.
            player.SelectedIndex = 1;

            DataGridViewRow charm = list.Rows[0];
            // The stored grade 4 shows as Grades[3], while slots 2 show as Slots[2]. Level 2 is
            // stored as 0xFD and reads back as -3.
            Assert.Equal(new object[] { GameData.Grades[3], GameData.Slots[2], GameData.GetSkillName(3), 5, GameData.GetSkillName(7), -3, "Has decorations." },
                new[] { "Grade", "Slots", "Skill 1", "Level 1", "Skill 2", "Level 2", "Message" }.Select(x => charm.Cells[x].Value));

            // A skill clicked with a level cell selected goes to that level's skill, and marks
            // the list modified.
            list.CurrentCell = charm.Cells["Level 1"];
            // Skill grid cell (row 0, column 1) replaces Skill 1 because Level 1 is the selected
            // cell.
            ClickSkill(form, 0, 1);
            Assert.True((bool)GetField(form, "_IsModified"));
            list.CurrentCell = charm.Cells["Level 2"];
            ClickSkill(form, 0, 2);
            Assert.Equal(new object[] { "達人", "痛撃" }, new[] { "Skill 1", "Skill 2" }.Select(x => charm.Cells[x].Value));

            list.CurrentCell = list.Rows[list.NewRowIndex].Cells["Grade"];
            // With the new row selected, clicking a skill adds a charm with that skill as Skill 1
            // and the last grade.
            ClickSkill(form, 0, 0);
            list.Rows[1].Cells["Level 1"].Value = 9;

            Assert.Equal(2, list.Rows.Cast<DataGridViewRow>().Count(x => !x.IsNewRow));
            Assert.Equal(new object[] { GameData.Grades.Last(), "溜め短縮", 9, "Levels exceed the limit." },
                new[] { "Grade", "Skill 1", "Level 1", "Message" }.Select(x => list.Rows[1].Cells[x].Value));
            // A level above the limit turns the cell red, and the row's message reports it.
            Assert.Equal(Color.Red, list.Rows[1].Cells["Level 1"].Style.ForeColor);

            // The new row can be entered from any row.
            list.CurrentCell = list.Rows[0].Cells["Grade"];
            list.CurrentCell = list.Rows[list.NewRowIndex].Cells["Grade"];
            Assert.True(list.CurrentCell.OwningRow.IsNewRow);

            // A save that cannot write the listed charm back, its slot now holding another item,
            // leaves the edits marked unsaved.
            parser.SaveData[firstSlot + 36] = 0x01;
            // The answer is set up before the click, because the dialog the save shows blocks
            // PerformClick until it is closed.
            AnswerDialog(x => x.Close());
            save.PerformClick();
            Assert.True((bool)GetField(form, "_IsModified"));
            form.Dispose();
        }

        [Fact]
        public void CharacterListShowsCharmsAndSkillClickAddsNewCharm()
        {
            RunWithShippedConfig(ListCharmsAndAddOne);
        }

        private static void CommitGradeInNewRowThenAddSkill()
        {
            MainForm form = Start();
            DataGridView list = Find<DataGridView>(form, "dgvList");

            // As the Grade combo of the new row commits a pick at once.
            list.CurrentCell = list.Rows[list.NewRowIndex].Cells["Grade"];
            // These four steps do what the grid does when the Grade combo commits a pick
            // immediately.
            list.BeginEdit(false);
            list.CurrentCell.Value = GameData.Grades[0];
            list.NotifyCurrentCellDirty(true);
            list.CommitEdit(DataGridViewDataErrorContexts.Commit);
            ClickSkill(form, 0, 0);
            Application.DoEvents();

            DataTable table = (DataTable)GetField(form, "_ListTable");
            // Table IDs match the grid's rows one to one, so the committed grade left no blank
            // extra row in the table.
            Assert.Equal(table.Rows.Cast<DataRow>().Select(x => x["ID"]), list.Rows.Cast<DataGridViewRow>().Where(x => !x.IsNewRow).Select(x => x.Cells["ID"].Value));
            Assert.Equal("溜め短縮", table.Rows[0]["Skill 1"]);
            form.Dispose();
        }

        [Fact]
        public void GradeCommittedInNewRowLeavesNoBlankRow()
        {
            RunWithShippedConfig(CommitGradeInNewRowThenAddSkill);
        }

        private static void ChangeUILanguageToJapanese()
        {
            MainForm form = Start();

            // The timer picks Japanese in the dialog and closes it with OK, as a user would.
            AnswerDialog(x => { ((LanguageForm)x).GUILanguage = LanguageForm.Language.Japanese; x.DialogResult = DialogResult.OK; });
            ((ToolStripMenuItem)form.MainMenuStrip.Items["changeLanguageToolStripMenuItem"]).PerformClick();

            Assert.Equal("フィルター:", Find<Label>(form, "lblFilter").Text);
            form.Close();
        }

        [Fact]
        public void LanguageChangeRelabelsAndIsStoredWithoutTheKeyInTheConfig()
        {
            string configFile = RunWithShippedConfig(ChangeUILanguageToJapanese, null);

            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFile }, ConfigurationUserLevel.None);
            // The key was missing from the config, so this shows the setting was added with
            // Japanese's index 1.
            Assert.Equal("1", config.AppSettings.Settings["GUILanguage"].Value);
        }

        private static void FilterByGradeAndPosition()
        {
            MainForm form = Start();

            // Index 3 is rarity 3, because index 1 holds the first grade. Position index 2 limits
            // the grid to second-skill ranges.
            Find<ComboBox>(form, "cmbGradeFilter").SelectedIndex = 3;
            Find<ComboBox>(form, "cmbSkillPosFilter").SelectedIndex = 2;

            // At rarity 3 skill 77 has no second-skill range and skill 70 has one.
            DataGridView skills = Find<DataGridView>(form, "dgvSkills");
            Assert.Equal(Color.LightGray, skills.Rows[0].Cells[0].Style.BackColor);
            Assert.NotEqual(Color.LightGray, skills.Rows[0].Cells[1].Style.BackColor);
            form.Dispose();
        }

        [Fact]
        public void FiltersGreyOutSkillsWithoutLimit()
        {
            RunWithShippedConfig(FilterByGradeAndPosition);
        }

        private static void StartAndAddTestTalismans()
        {
            MainForm form = Start();

            ToolStripMenuItem debug = (ToolStripMenuItem)form.MainMenuStrip.Items["debugToolStripMenuItem"];
            debug.DropDownItems["debugAddTestTalismansToolStripMenuItem"].PerformClick();

            DataGridView list = Find<DataGridView>(form, "dgvList");
            // The debug menu adds 47 charms, and the last one has the grade checked below.
            Assert.Equal(47, list.Rows.Cast<DataGridViewRow>().Count(x => !x.IsNewRow));
            Assert.Equal("騎士の護石", list.Rows[46].Cells["Grade"].Value);
            form.Dispose();
        }

        [Fact]
        public void DebugMenuAddsTestTalismans()
        {
            RunWithShippedConfig(StartAndAddTestTalismans);
        }

        [Fact]
        public void SkillLimitPreviewListsRangesPerGrade()
        {
            GameData.ChangeVersion(GameData.GameVersion.MHXX);
            using (SkillLimitDisplayForm form = new SkillLimitDisplayForm())
            {
                // The grades list is filled before a skill is shown, so there is one row per MHXX
                // grade, 10 in all.
                form.UpdateGradesList();
                form.UpdateDisplayedSkill(1);

                DataGridView grid = (DataGridView)form.Controls.Find("dgvSkillLimits", true).Single();
                Assert.Equal(10, grid.Rows.Count);
                // Skill 1 at rarity 1 has a first-skill range of 1 to 5 and no second range, and
                // at rarity 3 its second range is -10 to 7, the same bounds IsSkillValid checks.
                Assert.Equal(new object[] { "1 ~ 5", string.Empty, "-10 ~ 7" }, new[] { grid.Rows[0].Cells[1].Value, grid.Rows[0].Cells[2].Value, grid.Rows[2].Cells[2].Value });
                // The popup is as wide as its columns.
                Assert.True(form.Width > grid.Columns.Cast<DataGridViewColumn>().Sum(x => x.Width));
            }
        }
    }
}
