namespace Er8_Utility
{
    partial class Er8Utility
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint1 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(1.000012D, 2.000015D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint2 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(2D, 2D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint3 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(3D, 1D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint4 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(4D, 5D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint5 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(6D, 2D);
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Er8Utility));
            this.bufferWindow = new System.Windows.Forms.RichTextBox();
            this.FreqListCombo = new System.Windows.Forms.ComboBox();
            this.FreqLab = new System.Windows.Forms.Label();
            this.FreqApply = new System.Windows.Forms.Button();
            this.currentFreqLabel = new System.Windows.Forms.Label();
            this.monitorChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.channelLab = new System.Windows.Forms.Label();
            this.channelComboBox = new System.Windows.Forms.ComboBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.c4DProfilerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UserManualMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenHardwareManualFolderMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.softwareUpdatesOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.getHeadInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.welcomeCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bufferTimer = new System.Windows.Forms.Timer(this.components);
            this.SampleTimer = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.ClearLogButton = new System.Windows.Forms.Button();
            this.AutoScrollCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.referenceLabel = new System.Windows.Forms.Label();
            this.referenceComboBox = new System.Windows.Forms.ComboBox();
            this.RunButton = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.HardWareVersionLabel = new System.Windows.Forms.Label();
            this.FullScaleOutputCurrentLabel = new System.Windows.Forms.Label();
            this.FullScaleOutputComboBox = new System.Windows.Forms.ComboBox();
            this.FullScaleOutputLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CopyBufferButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkBoxZeroOnLoad = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.monitorChart)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // bufferWindow
            // 
            this.bufferWindow.Location = new System.Drawing.Point(9, 35);
            this.bufferWindow.Name = "bufferWindow";
            this.bufferWindow.ReadOnly = true;
            this.bufferWindow.Size = new System.Drawing.Size(350, 182);
            this.bufferWindow.TabIndex = 0;
            this.bufferWindow.Text = "";
            // 
            // FreqListCombo
            // 
            this.FreqListCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreqListCombo.FormatString = "N2";
            this.FreqListCombo.FormattingEnabled = true;
            this.FreqListCombo.Location = new System.Drawing.Point(126, 19);
            this.FreqListCombo.Name = "FreqListCombo";
            this.FreqListCombo.Size = new System.Drawing.Size(83, 24);
            this.FreqListCombo.TabIndex = 74;
            this.FreqListCombo.Validating += new System.ComponentModel.CancelEventHandler(this.FreqListCombo_Validating);
            // 
            // FreqLab
            // 
            this.FreqLab.AutoSize = true;
            this.FreqLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreqLab.Location = new System.Drawing.Point(9, 22);
            this.FreqLab.Name = "FreqLab";
            this.FreqLab.Size = new System.Drawing.Size(106, 16);
            this.FreqLab.TabIndex = 73;
            this.FreqLab.Text = "Frequency(kHz):";
            // 
            // FreqApply
            // 
            this.FreqApply.Location = new System.Drawing.Point(658, 16);
            this.FreqApply.Name = "FreqApply";
            this.FreqApply.Size = new System.Drawing.Size(90, 27);
            this.FreqApply.TabIndex = 75;
            this.FreqApply.Text = "Apply to All";
            this.FreqApply.UseVisualStyleBackColor = true;
            this.FreqApply.Click += new System.EventHandler(this.FreqApply_Click);
            // 
            // currentFreqLabel
            // 
            this.currentFreqLabel.AutoSize = true;
            this.currentFreqLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.currentFreqLabel.Location = new System.Drawing.Point(215, 23);
            this.currentFreqLabel.Name = "currentFreqLabel";
            this.currentFreqLabel.Size = new System.Drawing.Size(96, 16);
            this.currentFreqLabel.TabIndex = 76;
            this.currentFreqLabel.Text = "Currently: 3kHz";
            // 
            // monitorChart
            // 
            this.monitorChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.monitorChart.BorderlineColor = System.Drawing.Color.Black;
            this.monitorChart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.AxisX.LineWidth = 3;
            chartArea1.AxisX2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea1.AxisY.LineWidth = 3;
            chartArea1.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea1.BorderWidth = 3;
            chartArea1.CursorY.Interval = 0.1D;
            chartArea1.CursorY.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Milliseconds;
            chartArea1.CursorY.IsUserEnabled = true;
            chartArea1.CursorY.IsUserSelectionEnabled = true;
            chartArea1.Name = "ChartArea1";
            this.monitorChart.ChartAreas.Add(chartArea1);
            this.monitorChart.Cursor = System.Windows.Forms.Cursors.Cross;
            legend1.Name = "Legend1";
            this.monitorChart.Legends.Add(legend1);
            this.monitorChart.Location = new System.Drawing.Point(6, 55);
            this.monitorChart.Name = "monitorChart";
            this.monitorChart.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Berry;
            series1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StepLine;
            series1.LabelBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            series1.Legend = "Legend1";
            series1.MarkerBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            series1.MarkerBorderWidth = 3;
            series1.MarkerColor = System.Drawing.Color.Blue;
            series1.Name = "Series1";
            dataPoint1.BackImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            dataPoint1.BorderWidth = 3;
            dataPoint1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            dataPoint1.MarkerColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            series1.Points.Add(dataPoint1);
            series1.Points.Add(dataPoint2);
            series1.Points.Add(dataPoint3);
            series1.Points.Add(dataPoint4);
            series1.Points.Add(dataPoint5);
            this.monitorChart.Series.Add(series1);
            this.monitorChart.Size = new System.Drawing.Size(500, 187);
            this.monitorChart.TabIndex = 77;
            this.monitorChart.Text = "____";
            title1.Alignment = System.Drawing.ContentAlignment.TopCenter;
            title1.BackColor = System.Drawing.Color.LightCyan;
            title1.Name = "DataPoint:";
            title1.Visible = false;
            this.monitorChart.Titles.Add(title1);
            // 
            // channelLab
            // 
            this.channelLab.AutoSize = true;
            this.channelLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.channelLab.Location = new System.Drawing.Point(58, 19);
            this.channelLab.Name = "channelLab";
            this.channelLab.Size = new System.Drawing.Size(60, 16);
            this.channelLab.TabIndex = 80;
            this.channelLab.Text = "Channel:";
            // 
            // channelComboBox
            // 
            this.channelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.channelComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.channelComboBox.FormattingEnabled = true;
            this.channelComboBox.Location = new System.Drawing.Point(124, 16);
            this.channelComboBox.Name = "channelComboBox";
            this.channelComboBox.Size = new System.Drawing.Size(76, 24);
            this.channelComboBox.TabIndex = 79;
            this.channelComboBox.SelectedIndexChanged += new System.EventHandler(this.channelComboBox_SelectedIndexChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(904, 24);
            this.menuStrip1.TabIndex = 81;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripSeparator,
            this.saveToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem1});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem1.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripMenuItem.Image")));
            this.openToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click_1);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(143, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click_1);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.exitToolStripMenuItem1.Text = "E&xit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.c4DProfilerToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // c4DProfilerToolStripMenuItem
            // 
            this.c4DProfilerToolStripMenuItem.Name = "c4DProfilerToolStripMenuItem";
            this.c4DProfilerToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.c4DProfilerToolStripMenuItem.Text = "C4D Profiler V2";
            this.c4DProfilerToolStripMenuItem.Click += new System.EventHandler(this.c4DProfilerToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UserManualMenuItem,
            this.OpenHardwareManualFolderMenu,
            this.toolStripSeparator4,
            this.softwareUpdatesOptionsToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem,
            this.toolStripSeparator3,
            this.getHeadInfoToolStripMenuItem,
            this.toolStripSeparator5,
            this.welcomeCenterToolStripMenuItem,
            this.toolStripSeparator2,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // UserManualMenuItem
            // 
            this.UserManualMenuItem.Name = "UserManualMenuItem";
            this.UserManualMenuItem.Size = new System.Drawing.Size(236, 22);
            this.UserManualMenuItem.Text = "&User Manual";
            this.UserManualMenuItem.Click += new System.EventHandler(this.UserManualMenuItem_Click);
            // 
            // OpenHardwareManualFolderMenu
            // 
            this.OpenHardwareManualFolderMenu.Name = "OpenHardwareManualFolderMenu";
            this.OpenHardwareManualFolderMenu.Size = new System.Drawing.Size(236, 22);
            this.OpenHardwareManualFolderMenu.Text = "Open Hardware Manual Folder";
            this.OpenHardwareManualFolderMenu.Click += new System.EventHandler(this.OpenHardwareManualFolderMenu_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(233, 6);
            // 
            // softwareUpdatesOptionsToolStripMenuItem
            // 
            this.softwareUpdatesOptionsToolStripMenuItem.Name = "softwareUpdatesOptionsToolStripMenuItem";
            this.softwareUpdatesOptionsToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.softwareUpdatesOptionsToolStripMenuItem.Text = "Software updates options";
            this.softwareUpdatesOptionsToolStripMenuItem.Click += new System.EventHandler(this.softwareUpdatesOptionsToolStripMenuItem_Click);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(233, 6);
            // 
            // getHeadInfoToolStripMenuItem
            // 
            this.getHeadInfoToolStripMenuItem.Name = "getHeadInfoToolStripMenuItem";
            this.getHeadInfoToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.getHeadInfoToolStripMenuItem.Text = "Get head info";
            this.getHeadInfoToolStripMenuItem.Click += new System.EventHandler(this.getHeadInfoToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(233, 6);
            // 
            // welcomeCenterToolStripMenuItem
            // 
            this.welcomeCenterToolStripMenuItem.Name = "welcomeCenterToolStripMenuItem";
            this.welcomeCenterToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.welcomeCenterToolStripMenuItem.Text = "Welcome Center…";
            this.welcomeCenterToolStripMenuItem.Click += new System.EventHandler(this.welcomeCenterToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(233, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // bufferTimer
            // 
            this.bufferTimer.Interval = 500;
            this.bufferTimer.Tick += new System.EventHandler(this.bufferTimer_Tick);
            // 
            // SampleTimer
            // 
            this.SampleTimer.Interval = 200;
            this.SampleTimer.Tick += new System.EventHandler(this.SampleTimer_Tick);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 59);
            this.flowLayoutPanel1.MaximumSize = new System.Drawing.Size(890, 800);
            this.flowLayoutPanel1.MinimumSize = new System.Drawing.Size(890, 214);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(890, 216);
            this.flowLayoutPanel1.TabIndex = 2;
            this.flowLayoutPanel1.WrapContents = false;
            this.flowLayoutPanel1.Resize += new System.EventHandler(this.flowLayoutPanel1_Resize);
            // 
            // ClearLogButton
            // 
            this.ClearLogButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ClearLogButton.Location = new System.Drawing.Point(9, 219);
            this.ClearLogButton.Name = "ClearLogButton";
            this.ClearLogButton.Size = new System.Drawing.Size(75, 23);
            this.ClearLogButton.TabIndex = 83;
            this.ClearLogButton.Text = "Clear";
            this.ClearLogButton.UseVisualStyleBackColor = true;
            this.ClearLogButton.Click += new System.EventHandler(this.ClearLogButton_Click);
            // 
            // AutoScrollCheckBox
            // 
            this.AutoScrollCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AutoScrollCheckBox.AutoSize = true;
            this.AutoScrollCheckBox.Checked = true;
            this.AutoScrollCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoScrollCheckBox.Location = new System.Drawing.Point(279, 223);
            this.AutoScrollCheckBox.Name = "AutoScrollCheckBox";
            this.AutoScrollCheckBox.Size = new System.Drawing.Size(77, 17);
            this.AutoScrollCheckBox.TabIndex = 85;
            this.AutoScrollCheckBox.Text = "Auto Scroll";
            this.AutoScrollCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.referenceLabel);
            this.groupBox1.Controls.Add(this.referenceComboBox);
            this.groupBox1.Controls.Add(this.channelLab);
            this.groupBox1.Controls.Add(this.channelComboBox);
            this.groupBox1.Controls.Add(this.RunButton);
            this.groupBox1.Controls.Add(this.monitorChart);
            this.groupBox1.Location = new System.Drawing.Point(383, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(512, 248);
            this.groupBox1.TabIndex = 86;
            this.groupBox1.TabStop = false;
            // 
            // referenceLabel
            // 
            this.referenceLabel.AutoSize = true;
            this.referenceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.referenceLabel.Location = new System.Drawing.Point(330, 19);
            this.referenceLabel.Name = "referenceLabel";
            this.referenceLabel.Size = new System.Drawing.Size(74, 16);
            this.referenceLabel.TabIndex = 82;
            this.referenceLabel.Text = "Reference:";
            // 
            // referenceComboBox
            // 
            this.referenceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.referenceComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.referenceComboBox.FormattingEnabled = true;
            this.referenceComboBox.Location = new System.Drawing.Point(410, 16);
            this.referenceComboBox.Name = "referenceComboBox";
            this.referenceComboBox.Size = new System.Drawing.Size(76, 24);
            this.referenceComboBox.TabIndex = 81;
            this.referenceComboBox.SelectedIndexChanged += new System.EventHandler(this.referenceComboBox_SelectedIndexChanged);
            // 
            // RunButton
            // 
            this.RunButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RunButton.Image = ((System.Drawing.Image)(resources.GetObject("RunButton.Image")));
            this.RunButton.Location = new System.Drawing.Point(6, 12);
            this.RunButton.Name = "RunButton";
            this.RunButton.Size = new System.Drawing.Size(30, 30);
            this.RunButton.TabIndex = 78;
            this.RunButton.UseVisualStyleBackColor = false;
            this.RunButton.Click += new System.EventHandler(this.RunButton_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "C4D Configurator|*.c4dconf";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "C4D Configurator|*.c4dconf";
            // 
            // HardWareVersionLabel
            // 
            this.HardWareVersionLabel.AutoSize = true;
            this.HardWareVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HardWareVersionLabel.Location = new System.Drawing.Point(4, 23);
            this.HardWareVersionLabel.Name = "HardWareVersionLabel";
            this.HardWareVersionLabel.Size = new System.Drawing.Size(107, 15);
            this.HardWareVersionLabel.TabIndex = 87;
            this.HardWareVersionLabel.Text = "HardWare Ver: 1.0";
            // 
            // FullScaleOutputCurrentLabel
            // 
            this.FullScaleOutputCurrentLabel.AutoSize = true;
            this.FullScaleOutputCurrentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FullScaleOutputCurrentLabel.Location = new System.Drawing.Point(556, 23);
            this.FullScaleOutputCurrentLabel.Name = "FullScaleOutputCurrentLabel";
            this.FullScaleOutputCurrentLabel.Size = new System.Drawing.Size(82, 16);
            this.FullScaleOutputCurrentLabel.TabIndex = 90;
            this.FullScaleOutputCurrentLabel.Text = "Currently: 5V";
            // 
            // FullScaleOutputComboBox
            // 
            this.FullScaleOutputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FullScaleOutputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FullScaleOutputComboBox.FormatString = "N2";
            this.FullScaleOutputComboBox.FormattingEnabled = true;
            this.FullScaleOutputComboBox.Location = new System.Drawing.Point(480, 20);
            this.FullScaleOutputComboBox.Name = "FullScaleOutputComboBox";
            this.FullScaleOutputComboBox.Size = new System.Drawing.Size(70, 24);
            this.FullScaleOutputComboBox.TabIndex = 89;
            this.FullScaleOutputComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.FullScaleOutputComboBox_Validating);
            // 
            // FullScaleOutputLabel
            // 
            this.FullScaleOutputLabel.AutoSize = true;
            this.FullScaleOutputLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FullScaleOutputLabel.Location = new System.Drawing.Point(343, 23);
            this.FullScaleOutputLabel.Name = "FullScaleOutputLabel";
            this.FullScaleOutputLabel.Size = new System.Drawing.Size(131, 16);
            this.FullScaleOutputLabel.TabIndex = 88;
            this.FullScaleOutputLabel.Text = "Full Scale Output (V):";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.FullScaleOutputCurrentLabel);
            this.groupBox2.Controls.Add(this.FullScaleOutputComboBox);
            this.groupBox2.Controls.Add(this.FullScaleOutputLabel);
            this.groupBox2.Controls.Add(this.currentFreqLabel);
            this.groupBox2.Controls.Add(this.FreqListCombo);
            this.groupBox2.Controls.Add(this.FreqLab);
            this.groupBox2.Controls.Add(this.FreqApply);
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox2.Size = new System.Drawing.Size(762, 51);
            this.groupBox2.TabIndex = 91;
            this.groupBox2.TabStop = false;
            // 
            // CopyBufferButton
            // 
            this.CopyBufferButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CopyBufferButton.Location = new System.Drawing.Point(90, 219);
            this.CopyBufferButton.Name = "CopyBufferButton";
            this.CopyBufferButton.Size = new System.Drawing.Size(75, 23);
            this.CopyBufferButton.TabIndex = 92;
            this.CopyBufferButton.Text = "Copy";
            this.CopyBufferButton.UseVisualStyleBackColor = true;
            this.CopyBufferButton.Click += new System.EventHandler(this.CopyBufferButton_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 260F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(904, 538);
            this.tableLayoutPanel1.TabIndex = 93;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 380F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.groupBox3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 281);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(898, 254);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.bufferWindow);
            this.groupBox3.Controls.Add(this.CopyBufferButton);
            this.groupBox3.Controls.Add(this.ClearLogButton);
            this.groupBox3.Controls.Add(this.AutoScrollCheckBox);
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(374, 248);
            this.groupBox3.TabIndex = 94;
            this.groupBox3.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 93;
            this.label1.Text = "Serial Communications log:";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 116F));
            this.tableLayoutPanel3.Controls.Add(this.groupBox4, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.groupBox2, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(898, 50);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.HardWareVersionLabel);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Location = new System.Drawing.Point(782, 0);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(116, 51);
            this.groupBox4.TabIndex = 94;
            this.groupBox4.TabStop = false;
            // 
            // checkBoxZeroOnLoad
            // 
            this.checkBoxZeroOnLoad.AutoSize = true;
            this.checkBoxZeroOnLoad.Location = new System.Drawing.Point(739, 3);
            this.checkBoxZeroOnLoad.Name = "checkBoxZeroOnLoad";
            this.checkBoxZeroOnLoad.Size = new System.Drawing.Size(153, 17);
            this.checkBoxZeroOnLoad.TabIndex = 94;
            this.checkBoxZeroOnLoad.Text = "Zero and Run on File Load";
            this.checkBoxZeroOnLoad.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(666, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 96;
            this.label2.Text = "File Settings:";
            // 
            // Er8Utility
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(904, 562);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.checkBoxZeroOnLoad);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(920, 9000);
            this.MinimumSize = new System.Drawing.Size(920, 590);
            this.Name = "Er8Utility";
            this.Text = "C4D Configurator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Er8Utility_FormClosing);
            this.Shown += new System.EventHandler(this.Er8Utility_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.monitorChart)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox bufferWindow;
        private System.Windows.Forms.ComboBox FreqListCombo;
        private System.Windows.Forms.Label FreqLab;
        private System.Windows.Forms.Button FreqApply;
        private System.Windows.Forms.Label currentFreqLabel;
        public System.Windows.Forms.DataVisualization.Charting.Chart monitorChart;
        private System.Windows.Forms.Label channelLab;
        private System.Windows.Forms.ComboBox channelComboBox;
        private System.Windows.Forms.Button RunButton;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Timer bufferTimer;
        private System.Windows.Forms.Timer SampleTimer;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button ClearLogButton;
        private System.Windows.Forms.CheckBox AutoScrollCheckBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label HardWareVersionLabel;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem softwareUpdatesOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem UserManualMenuItem;
        private System.Windows.Forms.Label FullScaleOutputCurrentLabel;
        private System.Windows.Forms.ComboBox FullScaleOutputComboBox;
        private System.Windows.Forms.Label FullScaleOutputLabel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem c4DProfilerToolStripMenuItem;
        private System.Windows.Forms.Button CopyBufferButton;
        private System.Windows.Forms.ToolStripMenuItem OpenHardwareManualFolderMenu;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem getHeadInfoToolStripMenuItem;
        private System.Windows.Forms.Label referenceLabel;
        private System.Windows.Forms.ComboBox referenceComboBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem welcomeCenterToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxZeroOnLoad;
        private System.Windows.Forms.Label label2;
    }
}
