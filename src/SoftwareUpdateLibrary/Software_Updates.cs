/*
 * Provides two Windows Forms dialogs for software updates. UpdatesWindow shows the name and
 * versions of an update that was found, plus any release notes, with all text taken from
 * LanguageSupport using English fallbacks. Its web button opens the update address if that is an
 * absolute http or https URL and a fixed vendor page otherwise. PreferenceWindows edits the parent
 * SoftwareUpdate's UpdateParameters: it loads the check flag and frequency when it opens, Check
 * Now runs an immediate check and refreshes the last-checked label, and the choices are written
 * back only when OK is pressed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LanguageSupportNS;

namespace SoftwareUpdateLibrary
{
    public class UpdatesWindow : Form
    {
        private System.ComponentModel.IContainer components;
        private Button ralviVoButton;
        private Button CloseButton;
        private RichTextBox InfoTextBox;
        /// <summary>
        /// Holds the update on offer; its UpdateURL decides which address the web button opens.
        /// </summary>
        private readonly SoftwareDetails _mNewSoftware;
        private Label Updatelabel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only on an explicit Dispose call, not from a
            // finalizer.
            if (disposing && (components != null)) //-V3083
            {
                components.Dispose(); //-V3064
            } //-V3083
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ralviVoButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.InfoTextBox = new System.Windows.Forms.RichTextBox();
            this.Updatelabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ralviVoButton
            // 
            this.ralviVoButton.Location = new System.Drawing.Point(289, 139);
            this.ralviVoButton.Name = "ralviVoButton";
            this.ralviVoButton.Size = new System.Drawing.Size(92, 23);
            this.ralviVoButton.TabIndex = 0;
            this.ralviVoButton.Text = "ralviVo Web Site";
            this.ralviVoButton.UseVisualStyleBackColor = true;
            this.ralviVoButton.Click += new System.EventHandler(this.ralviVoButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(385, 139);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // InfoTextBox
            // 
            this.InfoTextBox.Location = new System.Drawing.Point(10, 27);
            this.InfoTextBox.Name = "InfoTextBox";
            this.InfoTextBox.ReadOnly = true;
            this.InfoTextBox.Size = new System.Drawing.Size(460, 106);
            this.InfoTextBox.TabIndex = 3;
            this.InfoTextBox.Text = "";
            // 
            // Updatelabel
            // 
            this.Updatelabel.AutoSize = true;
            this.Updatelabel.Location = new System.Drawing.Point(10, 10);
            this.Updatelabel.Name = "Updatelabel";
            this.Updatelabel.Size = new System.Drawing.Size(75, 13);
            this.Updatelabel.TabIndex = 4;
            this.Updatelabel.Text = "Update Found";
            // 
            // UpdatesWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 172);
            this.Controls.Add(this.Updatelabel);
            this.Controls.Add(this.InfoTextBox);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ralviVoButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(490, 200);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(490, 200);
            this.Name = "UpdatesWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Software Update Found";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Sets every caption through LanguageSupport after InitializeComponent, replacing the
        /// designer's English text; current supplies only the installed version number.
        /// </summary>
        public UpdatesWindow(SoftwareDetails current, SoftwareDetails newSoftware, Icon icon, LanguageSupport languageSupport)
        {
            InitializeComponent();
            Icon = icon;
            _mNewSoftware = newSoftware;

            Updatelabel.Text = String.Format(languageSupport.GetString("Updates_Found_App", "An update for {0} has been found."), _mNewSoftware.Name);

            var versionMessage = String.Format(languageSupport.GetString("Updates_Found_Version", "A newer version of {0} ({1}) has been found. (Current version is {2})"), 
                    _mNewSoftware.Name, _mNewSoftware.Version, current.Version);

            string information = "";
            // Release notes are added only when Info is not empty, after a blank line and a
            // translated heading.
            if (_mNewSoftware.Info != String.Empty)
            {
                information = ("\n\n" + languageSupport.GetString("Updates_Release_Notes","Release Notes") + ": " + _mNewSoftware.Info);
            }
            var actionMessage = "\n"+ languageSupport.GetString("Updates_Found_Action", "To update, please download from our website.");
            // The text runs in this order: the version message, then the update instruction, then
            // any release notes.
            InfoTextBox.Text = versionMessage + actionMessage+information;

            Text = languageSupport.GetString("Updates_Found_Title","Software Update Found");
            ralviVoButton.Text = languageSupport.GetString("Updates_Found_WebSite","ralviVo Web Site");
            CloseButton.Text = languageSupport.GetString("Button_Close", "Close");
        }

        /// <summary>
        /// Because this override is sealed, the constructor's assignment to Text cannot reach an
        /// override in a derived class.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }


        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ralviVoButton_Click(object sender, EventArgs e)
        {
            Uri updateUri;
            // The URL is used only if it is non-empty, parses as an absolute URI and uses the http
            // or https scheme; anything else falls back to the fixed page.
            bool validUrl = !String.IsNullOrEmpty(_mNewSoftware.UpdateURL)
                            && Uri.TryCreate(_mNewSoftware.UpdateURL, UriKind.Absolute, out updateUri)
                            && (updateUri.Scheme == Uri.UriSchemeHttp || updateUri.Scheme == Uri.UriSchemeHttps);
            Process.Start(validUrl ? _mNewSoftware.UpdateURL : "http://www.instruments-vendor.example/"); // -V3095 //-V3125
        }
    }
    
    public class PreferenceWindows : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The owning SoftwareUpdate, whose UpdateParameters this dialog reads when it opens and
        /// changes when OK is pressed.
        /// </summary>
        private readonly SoftwareUpdate mParent;
        private readonly LanguageSupport mLanguageSupport;
        private Label updateLabel;
        private Button OKButton;
        private Button CancelUpdatesButton;
        private Button CheckNowButton;
        private ComboBox comboBox1;
        private CheckBox CheckForUpdates;
        private Label LastCheckedlabel;
        private Panel panel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) //-V3083
            {
                components.Dispose();  //-V3064
            } //-V3083
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            updateLabel = new Label();
            OKButton = new Button();
            CancelUpdatesButton = new Button();
            CheckNowButton = new Button();
            comboBox1 = new ComboBox();
            CheckForUpdates = new CheckBox();
            LastCheckedlabel = new Label();
            panel1 = new Panel();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // updateLabel
            // 
            updateLabel.Location = new Point(5, 13);
            updateLabel.Name = "updateLabel";
            updateLabel.Size = new Size(440, 13);
            updateLabel.TabIndex = 0;
            updateLabel.Text = "Software Updates can automatically check for updated versions of your ralviVo software.";
            updateLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // OKButton
            // 
            OKButton.Location = new Point(286, 117);
            OKButton.Name = "OKButton";
            OKButton.Size = new Size(75, 23);
            OKButton.TabIndex = 1;
            OKButton.Text = "OK";
            OKButton.UseVisualStyleBackColor = true;
            OKButton.Click += new EventHandler(OKButton_Click);
            // 
            // CancelUpdatesButton
            // 
            CancelUpdatesButton.Location = new Point(367, 117);
            CancelUpdatesButton.Name = "CancelUpdatesButton";
            CancelUpdatesButton.Size = new Size(75, 23);
            CancelUpdatesButton.TabIndex = 2;
            CancelUpdatesButton.Text = "Cancel";
            CancelUpdatesButton.UseVisualStyleBackColor = true;
            CancelUpdatesButton.Click += new EventHandler(CancelButton_Click);
            // 
            // CheckNowButton
            // 
            CheckNowButton.Location = new Point(6, 64);
            CheckNowButton.Name = "CheckNowButton";
            CheckNowButton.Size = new Size(75, 23);
            CheckNowButton.TabIndex = 3;
            CheckNowButton.Text = "Check Now";
            CheckNowButton.UseVisualStyleBackColor = true;
            CheckNowButton.Click += new EventHandler(CheckNowButton_Click);
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.FormattingEnabled = true;
            comboBox1.Items.AddRange(new object[] { "Weekly", "Monthly" });
            comboBox1.Location = new Point(304, 40);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(121, 21);
            comboBox1.TabIndex = 4;
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            // 
            // CheckForUpdates
            // 
            CheckForUpdates.CheckAlign = ContentAlignment.MiddleRight;
            CheckForUpdates.Location = new Point(90, 42);
            CheckForUpdates.Name = "CheckForUpdates";
            CheckForUpdates.Size = new Size(208, 17);
            CheckForUpdates.TabIndex = 5;
            CheckForUpdates.Text = "Check for updates:";
            CheckForUpdates.TextAlign = ContentAlignment.MiddleRight;
            CheckForUpdates.UseVisualStyleBackColor = true;
            CheckForUpdates.CheckedChanged += new EventHandler(CheckForUpdates_CheckedChanged);
            // 
            // LastCheckedlabel
            // 
            LastCheckedlabel.AutoSize = true;
            LastCheckedlabel.Location = new Point(87, 69);
            LastCheckedlabel.Name = "LastCheckedlabel";
            LastCheckedlabel.Size = new Size(76, 13);
            LastCheckedlabel.TabIndex = 6;
            LastCheckedlabel.Text = "Last Checked:";
            // 
            // panel1
            // 
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(CheckForUpdates);
            panel1.Controls.Add(LastCheckedlabel);
            panel1.Controls.Add(comboBox1);
            panel1.Controls.Add(CheckNowButton);
            panel1.Controls.Add(updateLabel);
            panel1.Location = new Point(10, 12);
            panel1.Name = "panel1";
            panel1.Size = new Size(450, 98);
            panel1.TabIndex = 7;
            // 
            // PreferenceWindows
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(474, 152);
            Controls.Add(panel1);
            Controls.Add(CancelUpdatesButton);
            Controls.Add(OKButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MaximumSize = new Size(480, 180);
            MinimizeBox = false;
            MinimumSize = new Size(480, 180);
            Name = "PreferenceWindows";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Software Updates Preferences";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);

        }
        #endregion

        public PreferenceWindows(SoftwareUpdate parent, Icon icon, LanguageSupport languageSupport)
        {
            InitializeComponent();
            Icon = icon;

            mParent = parent;
            mLanguageSupport = languageSupport;
            // Replaces the designer's two items with three translated ones. The item order must
            // follow Frequency2CheckE, because each list index is the enum value minus one.
            comboBox1.Items.Clear();
            comboBox1.Items.Add(languageSupport.GetString("Preference_Time_Weekly", "Weekly"));
            comboBox1.Items.Add(languageSupport.GetString("Preference_Time_Monthly", "Monthly"));
            comboBox1.Items.Add(languageSupport.GetString("Preference_Time_Quarterly", "Quarterly"));

            // With no saved frequency, checking is switched on and set to monthly, whose list
            // index is MonthlyE - 1.
            if (mParent.UpdateParameters.Frequency2Check == CheckForUpDatesParameters.Frequency2CheckE.NotSetE)
            {
                CheckForUpdates.Checked = true;
                comboBox1.SelectedIndex = (int) CheckForUpDatesParameters.Frequency2CheckE.MonthlyE - 1;
            }
            else
            {
                CheckForUpdates.Checked = mParent.UpdateParameters.CheckForUpdates;
                comboBox1.SelectedIndex = (int) mParent.UpdateParameters.Frequency2Check - 1;
            }
            LastCheckedString();
            // Setting Checked fires CheckedChanged only when the value changes, so an unchanged
            // false would otherwise leave the list enabled; this call keeps the list in step with
            // the check box.
            ComboBoxSync();

            updateLabel.Text = languageSupport.GetString("Preference_Message", "Software Updates can automatically check for updated versions of your ralviVo software.");
            CheckForUpdates.Text = languageSupport.GetString("Preference_Time_CheckForUpdates", "Check for updates:");
            CheckNowButton.Text = languageSupport.GetString("Preference_Time_CheckNow", "Check Now");
            OKButton.Text = languageSupport.GetString("Button_OK","OK");
            CancelUpdatesButton.Text = languageSupport.GetString("Button_Cancel","Cancel");
            Text = languageSupport.GetString("Preference_Time_Title", "Software Updates Preferences");
            LastCheckedString();
        }

        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }


        private void LastCheckedString()
        {
            string lastCheck = mLanguageSupport.GetString("Preference_Checked_Never", "Never");
            // Shows Never when no date is recorded (MinValue) or the date is 1000 or more days
            // old; otherwise it shows the local short date and time.
            if (mParent.UpdateParameters.LastCheckedDate > DateTime.MinValue)
            {
                if ((DateTime.Now - mParent.UpdateParameters.LastCheckedDate).TotalDays < 1000)
                {
                    lastCheck = (mParent.UpdateParameters.LastCheckedDate.ToShortDateString() + " " + mParent.UpdateParameters.LastCheckedDate.ToShortTimeString());
                }
            }
            LastCheckedlabel.Text = mLanguageSupport.GetString("Preference_Checked_Last","Last Checked") + ": " + lastCheck;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This is the only place the choices are saved: list index 1 maps to enum value 2. Cancel
        /// or closing the window leaves the check flag and frequency unchanged.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            mParent.UpdateParameters.CheckForUpdates = CheckForUpdates.Checked;
            mParent.UpdateParameters.Frequency2Check = (CheckForUpDatesParameters.Frequency2CheckE) (comboBox1.SelectedIndex+1);
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CheckNowButton_Click(object sender, EventArgs e)
        {
            // Runs a check right away with this dialog as owner, then rebuilds the label so a
            // newly recorded LastCheckedDate shows.
            mParent.CheckForUpdate(this, true);
            LastCheckedString();
        }

        private void ComboBoxSync()
        {
            comboBox1.Enabled = CheckForUpdates.Checked;
        }

        private void CheckForUpdates_CheckedChanged(object sender, EventArgs e)
        {
            ComboBoxSync();
        }

    }
}
