/*
 * Modal dialog with two drop-down lists, one for the UI language and one for the data language.
 * Each property converts the selected index straight to Language and back, so the item order in
 * InitializeComponent has to match the enum order. OK and Cancel only set the dialog result, and
 * the caller reads both properties after the dialog closes.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MHX_Talisman_Editor
{
    /// <summary>
    /// Dialog that picks the UI language and the data (skill and grade name) language.
    /// </summary>
    public class LanguageForm : Form
    {
        private IContainer components = null;
        private Label lblGUILanguage;
        private ComboBox cmbGUILanguage;
        private Label lblDataLanguage;
        private ComboBox cmbDataLanguage;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The values are stored in the config, and the combo boxes list the languages in this
        /// order.
        /// </summary>
        public enum Language
        {
            English,
            Japanese,
            Chinese
        }

        public LanguageForm()
        {
            InitializeComponent();
            // Set after InitializeComponent so the localized caption replaces the designer's fixed
            // "Change Language".
            Text = FormStrings.lblChangeLanguage;
        }

        public Language GUILanguage
        {
            // Until a value has been set, SelectedIndex is -1, and casting that gives a value
            // outside the three members.
            get { return (Language)cmbGUILanguage.SelectedIndex; }
            set { cmbGUILanguage.SelectedIndex = (int)value; }
        }

        public Language DataLanguage
        {
            get { return (Language)cmbDataLanguage.SelectedIndex; }
            set { cmbDataLanguage.SelectedIndex = (int)value; }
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
            this.lblGUILanguage = new System.Windows.Forms.Label();
            this.cmbGUILanguage = new System.Windows.Forms.ComboBox();
            this.lblDataLanguage = new System.Windows.Forms.Label();
            this.cmbDataLanguage = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblGUILanguage
            // 
            this.lblGUILanguage.Location = new System.Drawing.Point(12, 12);
            this.lblGUILanguage.Name = "lblGUILanguage";
            this.lblGUILanguage.Size = new System.Drawing.Size(100, 21);
            this.lblGUILanguage.TabIndex = 0;
            this.lblGUILanguage.Text = "GUI Language:";
            this.lblGUILanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbGUILanguage
            // 
            this.cmbGUILanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGUILanguage.Items.AddRange(new object[] { "English", "日本語", "中文" });
            this.cmbGUILanguage.Location = new System.Drawing.Point(118, 12);
            this.cmbGUILanguage.Name = "cmbGUILanguage";
            this.cmbGUILanguage.Size = new System.Drawing.Size(121, 21);
            this.cmbGUILanguage.TabIndex = 1;
            // 
            // lblDataLanguage
            // 
            this.lblDataLanguage.Location = new System.Drawing.Point(12, 39);
            this.lblDataLanguage.Name = "lblDataLanguage";
            this.lblDataLanguage.Size = new System.Drawing.Size(100, 21);
            this.lblDataLanguage.TabIndex = 2;
            this.lblDataLanguage.Text = "Data Language:";
            this.lblDataLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbDataLanguage
            // 
            this.cmbDataLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataLanguage.Items.AddRange(new object[] { "English", "日本語", "中文" });
            this.cmbDataLanguage.Location = new System.Drawing.Point(118, 39);
            this.cmbDataLanguage.Name = "cmbDataLanguage";
            this.cmbDataLanguage.Size = new System.Drawing.Size(121, 21);
            this.cmbDataLanguage.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(83, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(164, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // LanguageForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(251, 107);
            this.Controls.Add(this.lblGUILanguage);
            this.Controls.Add(this.cmbGUILanguage);
            this.Controls.Add(this.lblDataLanguage);
            this.Controls.Add(this.cmbDataLanguage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LanguageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Language";
            this.ResumeLayout(false);

        }
    }
}
