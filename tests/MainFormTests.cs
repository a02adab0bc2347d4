using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MHX_Talisman_Editor.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Runs check in a fresh application domain whose config file is a copy of the shipped
        /// one, as the program reads it beside its exe, and returns the path of that copy.
        /// </summary>
        private static string RunWithShippedConfig(CrossAppDomainDelegate check)
        {
            string configFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.Copy("MHX_Talisman_Editor.exe.config", configFile);
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile };
            AppDomain domain = AppDomain.CreateDomain("MainForm", null, setup);
            try { domain.DoCallBack(check); }
            finally { AppDomain.Unload(domain); }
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
            while (!form.Enabled && DateTime.Now < deadline) { Application.DoEvents(); }
            Assert.True(form.Enabled);
            return form;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void StartAndClose()
        {
            MainForm form = Start();

            DataGridView skills = Find<DataGridView>(form, "dgvSkills");
            Assert.Equal("溜め短縮", skills.Rows[0].Cells[0].Value);
            Assert.Equal("Offense", skills.Rows[0].HeaderCell.Value);
            ComboBox grades = Find<ComboBox>(form, "cmbGradeFilter");
            Assert.Equal(11, grades.Items.Count);
            Assert.Equal("兵士の護石", grades.Items[1]);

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
    }
}
