namespace Er8_Utility
{
    partial class ChannelsControl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.AmplitudeLabel = new System.Windows.Forms.Label();
            this.HG_ONCheckBox = new System.Windows.Forms.CheckBox();
            this.RangeLabel = new System.Windows.Forms.Label();
            this.RangeComboBox = new System.Windows.Forms.ComboBox();
            this.FilterText = new System.Windows.Forms.Label();
            this.FilterComboBox = new System.Windows.Forms.ComboBox();
            this.AmpComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ZeroButton = new System.Windows.Forms.Button();
            this.ZeroTextBox = new System.Windows.Forms.TextBox();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.ChannelLabel = new System.Windows.Forms.Label();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.SetDefaultButton = new System.Windows.Forms.Button();
            this.LinkedCheckBox = new System.Windows.Forms.CheckBox();
            this.ET126MK2_CheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // AmplitudeLabel
            // 
            this.AmplitudeLabel.AutoSize = true;
            this.AmplitudeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AmplitudeLabel.Location = new System.Drawing.Point(3, 57);
            this.AmplitudeLabel.Name = "AmplitudeLabel";
            this.AmplitudeLabel.Size = new System.Drawing.Size(91, 16);
            this.AmplitudeLabel.TabIndex = 54;
            this.AmplitudeLabel.Text = "Amplitude(%):";
            // 
            // HG_ONCheckBox
            // 
            this.HG_ONCheckBox.AutoSize = true;
            this.HG_ONCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HG_ONCheckBox.Location = new System.Drawing.Point(344, 57);
            this.HG_ONCheckBox.Name = "HG_ONCheckBox";
            this.HG_ONCheckBox.Size = new System.Drawing.Size(47, 20);
            this.HG_ONCheckBox.TabIndex = 71;
            this.HG_ONCheckBox.Text = "HG";
            this.HG_ONCheckBox.UseVisualStyleBackColor = true;
            this.HG_ONCheckBox.CheckedChanged += new System.EventHandler(this.HG_ONCheckBox_CheckedChanged);
            // 
            // RangeLabel
            // 
            this.RangeLabel.AutoSize = true;
            this.RangeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RangeLabel.Location = new System.Drawing.Point(427, 56);
            this.RangeLabel.Name = "RangeLabel";
            this.RangeLabel.Size = new System.Drawing.Size(52, 16);
            this.RangeLabel.TabIndex = 75;
            this.RangeLabel.Text = "Range:";
            // 
            // RangeComboBox
            // 
            this.RangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RangeComboBox.FormattingEnabled = true;
            this.RangeComboBox.Location = new System.Drawing.Point(482, 54);
            this.RangeComboBox.Name = "RangeComboBox";
            this.RangeComboBox.Size = new System.Drawing.Size(92, 24);
            this.RangeComboBox.TabIndex = 74;
            this.RangeComboBox.SelectedIndexChanged += new System.EventHandler(this.RangeComboBox_SelectedIndexChanged);
            this.RangeComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.RangeComboBox_Validating);
            // 
            // FilterText
            // 
            this.FilterText.AutoSize = true;
            this.FilterText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FilterText.Location = new System.Drawing.Point(581, 56);
            this.FilterText.Name = "FilterText";
            this.FilterText.Size = new System.Drawing.Size(40, 16);
            this.FilterText.TabIndex = 73;
            this.FilterText.Text = "Filter:";
            // 
            // FilterComboBox
            // 
            this.FilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FilterComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FilterComboBox.FormattingEnabled = true;
            this.FilterComboBox.Location = new System.Drawing.Point(622, 54);
            this.FilterComboBox.Name = "FilterComboBox";
            this.FilterComboBox.Size = new System.Drawing.Size(66, 24);
            this.FilterComboBox.TabIndex = 72;
            this.FilterComboBox.SelectedIndexChanged += new System.EventHandler(this.FilterComboBox_SelectedIndexChanged);
            this.FilterComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.FilterComboBox_Validating);
            // 
            // AmpComboBox
            // 
            this.AmpComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AmpComboBox.FormatString = "N0";
            this.AmpComboBox.FormattingEnabled = true;
            this.AmpComboBox.Location = new System.Drawing.Point(96, 55);
            this.AmpComboBox.Name = "AmpComboBox";
            this.AmpComboBox.Size = new System.Drawing.Size(57, 26);
            this.AmpComboBox.TabIndex = 77;
            this.AmpComboBox.SelectedIndexChanged += new System.EventHandler(this.AmpComboBox_SelectedIndexChanged);
            this.AmpComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AmpComboBox_KeyDown);
            this.AmpComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.AmpComboBox_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(172, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 16);
            this.label1.TabIndex = 80;
            this.label1.Text = "Offset(%):";
            // 
            // ZeroButton
            // 
            this.ZeroButton.Location = new System.Drawing.Point(694, 54);
            this.ZeroButton.Name = "ZeroButton";
            this.ZeroButton.Size = new System.Drawing.Size(97, 24);
            this.ZeroButton.TabIndex = 79;
            this.ZeroButton.Text = "Apply and Zero";
            this.ZeroButton.UseVisualStyleBackColor = true;
            this.ZeroButton.Click += new System.EventHandler(this.ZeroButton_Click);
            // 
            // ZeroTextBox
            // 
            this.ZeroTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ZeroTextBox.Location = new System.Drawing.Point(243, 54);
            this.ZeroTextBox.MaxLength = 10;
            this.ZeroTextBox.Name = "ZeroTextBox";
            this.ZeroTextBox.Size = new System.Drawing.Size(80, 24);
            this.ZeroTextBox.TabIndex = 78;
            this.ZeroTextBox.Text = "0";
            this.ZeroTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ZeroTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ZeroTextBox_Validating);
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusLabel.Location = new System.Drawing.Point(3, 33);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(250, 16);
            this.StatusLabel.TabIndex = 81;
            this.StatusLabel.Text = "Amplitude 1, Offset 1, HH On, Range 10 V";
            // 
            // ChannelLabel
            // 
            this.ChannelLabel.AutoSize = true;
            this.ChannelLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChannelLabel.Location = new System.Drawing.Point(3, 9);
            this.ChannelLabel.Name = "ChannelLabel";
            this.ChannelLabel.Size = new System.Drawing.Size(77, 16);
            this.ChannelLabel.TabIndex = 82;
            this.ChannelLabel.Text = "Channel X";
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new System.Drawing.Point(796, 54);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(62, 23);
            this.ApplyButton.TabIndex = 83;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // SetDefaultButton
            // 
            this.SetDefaultButton.Location = new System.Drawing.Point(622, 7);
            this.SetDefaultButton.Name = "SetDefaultButton";
            this.SetDefaultButton.Size = new System.Drawing.Size(95, 23);
            this.SetDefaultButton.TabIndex = 84;
            this.SetDefaultButton.Text = "Clone Settings";
            this.SetDefaultButton.UseVisualStyleBackColor = true;
            this.SetDefaultButton.Click += new System.EventHandler(this.SetDefaultButton_Click);
            // 
            // LinkedCheckBox
            // 
            this.LinkedCheckBox.AutoSize = true;
            this.LinkedCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LinkedCheckBox.Location = new System.Drawing.Point(731, 9);
            this.LinkedCheckBox.Name = "LinkedCheckBox";
            this.LinkedCheckBox.Size = new System.Drawing.Size(127, 20);
            this.LinkedCheckBox.TabIndex = 85;
            this.LinkedCheckBox.Text = "Link all Channels";
            this.LinkedCheckBox.UseVisualStyleBackColor = true;
            this.LinkedCheckBox.Click += new System.EventHandler(this.LinkedCheckBox_Click);
            // 
            // ET126MK2_CheckBox
            // 
            this.ET126MK2_CheckBox.AutoSize = true;
            this.ET126MK2_CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ET126MK2_CheckBox.Location = new System.Drawing.Point(345, 31);
            this.ET126MK2_CheckBox.Name = "ET126MK2_CheckBox";
            this.ET126MK2_CheckBox.Size = new System.Drawing.Size(46, 20);
            this.ET126MK2_CheckBox.TabIndex = 86;
            this.ET126MK2_CheckBox.Text = "SG";
            this.ET126MK2_CheckBox.UseVisualStyleBackColor = true;
            this.ET126MK2_CheckBox.Visible = false;
            this.ET126MK2_CheckBox.CheckedChanged += new System.EventHandler(this.ET126MK2_CheckBox_CheckedChanged);
            // 
            // ChannelsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.ET126MK2_CheckBox);
            this.Controls.Add(this.LinkedCheckBox);
            this.Controls.Add(this.SetDefaultButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ChannelLabel);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ZeroButton);
            this.Controls.Add(this.ZeroTextBox);
            this.Controls.Add(this.AmpComboBox);
            this.Controls.Add(this.RangeLabel);
            this.Controls.Add(this.RangeComboBox);
            this.Controls.Add(this.FilterText);
            this.Controls.Add(this.FilterComboBox);
            this.Controls.Add(this.HG_ONCheckBox);
            this.Controls.Add(this.AmplitudeLabel);
            this.MaximumSize = new System.Drawing.Size(865, 100);
            this.MinimumSize = new System.Drawing.Size(865, 100);
            this.Name = "ChannelsControl";
            this.Size = new System.Drawing.Size(861, 96);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label AmplitudeLabel;
        private System.Windows.Forms.CheckBox HG_ONCheckBox;
        private System.Windows.Forms.Label RangeLabel;
        private System.Windows.Forms.ComboBox RangeComboBox;
        private System.Windows.Forms.Label FilterText;
        private System.Windows.Forms.ComboBox FilterComboBox;
        private System.Windows.Forms.ComboBox AmpComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button ZeroButton;
        private System.Windows.Forms.TextBox ZeroTextBox;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label ChannelLabel;
        private System.Windows.Forms.Button ApplyButton;
        private System.Windows.Forms.Button SetDefaultButton;
        private System.Windows.Forms.CheckBox LinkedCheckBox;
        private System.Windows.Forms.CheckBox ET126MK2_CheckBox;
    }
}
