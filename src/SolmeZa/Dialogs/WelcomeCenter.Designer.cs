namespace SolmeZa.Dialogs
{
    partial class WelcomeCenter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeCenter));
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.RecenlyLayoutPanel = new System.Windows.Forms.DataGridView();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.Close_Button = new System.Windows.Forms.Button();
            this.buttonClearList = new System.Windows.Forms.Button();
            this.buttonOpenFile = new System.Windows.Forms.Button();
            this.DemoFilesLayoutPanel = new System.Windows.Forms.DataGridView();
            this.labelProject = new System.Windows.Forms.Label();
            this.buttonOpen = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecenlyLayoutPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DemoFilesLayoutPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.SystemColors.Highlight;
            this.label3.Name = "label3";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // RecenlyLayoutPanel
            // 
            this.RecenlyLayoutPanel.AllowUserToAddRows = false;
            this.RecenlyLayoutPanel.AllowUserToDeleteRows = false;
            this.RecenlyLayoutPanel.AllowUserToResizeColumns = false;
            this.RecenlyLayoutPanel.AllowUserToResizeRows = false;
            this.RecenlyLayoutPanel.BackgroundColor = System.Drawing.SystemColors.Control;
            this.RecenlyLayoutPanel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.RecenlyLayoutPanel, "RecenlyLayoutPanel");
            this.RecenlyLayoutPanel.MultiSelect = false;
            this.RecenlyLayoutPanel.Name = "RecenlyLayoutPanel";
            this.RecenlyLayoutPanel.ReadOnly = true;
            this.RecenlyLayoutPanel.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.RecenlyLayoutPanel.ShowCellErrors = false;
            this.RecenlyLayoutPanel.ShowEditingIcon = false;
            this.RecenlyLayoutPanel.ShowRowErrors = false;
            this.RecenlyLayoutPanel.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.RecenlyLayoutPanel_CellToolTipTextNeeded);
            this.RecenlyLayoutPanel.SelectionChanged += new System.EventHandler(this.RecenlyLayoutPanel_SelectionChanged);
            this.RecenlyLayoutPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RecenlyLayoutPanel_MouseClick);
            this.RecenlyLayoutPanel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.RecenlyLayoutPanel_MouseDoubleClick);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // Close_Button
            // 
            this.Close_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.Close_Button, "Close_Button");
            this.Close_Button.Name = "Close_Button";
            this.Close_Button.UseVisualStyleBackColor = true;
            // 
            // buttonClearList
            // 
            resources.ApplyResources(this.buttonClearList, "buttonClearList");
            this.buttonClearList.Name = "buttonClearList";
            this.buttonClearList.UseVisualStyleBackColor = true;
            this.buttonClearList.Click += new System.EventHandler(this.buttonClearList_Click);
            // 
            // buttonOpenFile
            // 
            resources.ApplyResources(this.buttonOpenFile, "buttonOpenFile");
            this.buttonOpenFile.Name = "buttonOpenFile";
            this.buttonOpenFile.UseVisualStyleBackColor = true;
            this.buttonOpenFile.Click += new System.EventHandler(this.buttonOpenFile_Click);
            // 
            // DemoFilesLayoutPanel
            // 
            this.DemoFilesLayoutPanel.AllowUserToAddRows = false;
            this.DemoFilesLayoutPanel.AllowUserToDeleteRows = false;
            this.DemoFilesLayoutPanel.AllowUserToResizeColumns = false;
            this.DemoFilesLayoutPanel.AllowUserToResizeRows = false;
            this.DemoFilesLayoutPanel.BackgroundColor = System.Drawing.SystemColors.Control;
            this.DemoFilesLayoutPanel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.DemoFilesLayoutPanel, "DemoFilesLayoutPanel");
            this.DemoFilesLayoutPanel.MultiSelect = false;
            this.DemoFilesLayoutPanel.Name = "DemoFilesLayoutPanel";
            this.DemoFilesLayoutPanel.ReadOnly = true;
            this.DemoFilesLayoutPanel.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DemoFilesLayoutPanel.ShowCellErrors = false;
            this.DemoFilesLayoutPanel.ShowEditingIcon = false;
            this.DemoFilesLayoutPanel.ShowRowErrors = false;
            this.DemoFilesLayoutPanel.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.DemoFilesLayoutPanel_CellToolTipTextNeeded);
            this.DemoFilesLayoutPanel.SelectionChanged += new System.EventHandler(this.DemoFilesLayoutPanel_SelectionChanged);
            this.DemoFilesLayoutPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DemoFilesLayoutPanel_MouseClick);
            this.DemoFilesLayoutPanel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DemoFilesLayoutPanel_MouseDoubleClick);
            // 
            // labelProject
            // 
            resources.ApplyResources(this.labelProject, "labelProject");
            this.labelProject.Name = "labelProject";
            // 
            // buttonOpen
            // 
            resources.ApplyResources(this.buttonOpen, "buttonOpen");
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // WelcomeCenter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Close_Button;
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.DemoFilesLayoutPanel);
            this.Controls.Add(this.labelProject);
            this.Controls.Add(this.buttonOpenFile);
            this.Controls.Add(this.buttonClearList);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.Close_Button);
            this.Controls.Add(this.RecenlyLayoutPanel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WelcomeCenter";
            this.Shown += new System.EventHandler(this.WelcomeCenter_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecenlyLayoutPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DemoFilesLayoutPanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridView RecenlyLayoutPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button Close_Button;
        private System.Windows.Forms.Button buttonClearList;
        private System.Windows.Forms.Button buttonOpenFile;
        private System.Windows.Forms.DataGridView DemoFilesLayoutPanel;
        private System.Windows.Forms.Label labelProject;
        private System.Windows.Forms.Button buttonOpen;
    }
}
