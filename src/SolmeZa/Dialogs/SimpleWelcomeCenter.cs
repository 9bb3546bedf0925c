/*
 * Shows a modal welcome dialog that lists recently used files in a grid and tells its caller,
 * through LoadFile and File2Open, what the user chose. CreateList reads the shared recent-files
 * list, cuts each path down to its file name and binds the names through RegenerateData and
 * GetResultsTable. The handlers later turn a grid row index back into a full path by reading the
 * recent list again, so grid rows and list entries must stay in the same order. Dropping one
 * matching file, double-clicking a row or pressing Open sets LoadE and closes; the open-file
 * button sets OpenE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace SolmeZa.Dialogs
{
    public class SimpleWelcomeCenter : DialogBaseClass
    {
        /// <summary>
        /// The caller reads this after the dialog closes: LoadE comes with a full path in
        /// File2Open, while OpenE leaves File2Open empty.
        /// </summary>
        public enum ActionE
        {
            NothingE,
            LoadE,
            OpenE
        }
        /// <summary>
        /// Stays NothingE when the dialog is closed by Close_Button or Escape, because neither path
        /// assigns it.
        /// </summary>
        public ActionE LoadFile = ActionE.NothingE;

        private const string DEMO_FILES = "Demo Files";
        private const string DEMO_FOLDER = "Demo Folder";
        private const string PROJECT_FOLDER = "Project Folder";
        /// <summary>
        /// Used as the column header for the file-name column of the recent-files grid.
        /// </summary>
        private const string FILE_NAME = "File Name";

        /// <summary>
        /// Directory.Exists returns false for null, so the demo-folder handler does nothing unless
        /// this holds an existing directory.
        /// </summary>
        private string demoFolder;
        private WelComeCenterSettings mWelComeCenterSettings;

        /// <summary>
        /// Writes into the settings object passed to the constructor, so the change is visible to
        /// whoever else holds that object.
        /// </summary>
        private void SetWelcomeCenterProjectPath(string newPath)
        {
            mWelComeCenterSettings.WelcomeCenterProjectHome = newPath;
        }

        /// <summary>
        /// Empty until a load is chosen, then the full path rather than the file name shown in the
        /// grid.
        /// </summary>
        public string File2Open { get; private set; }
        /// <summary>
        /// Snapshot taken by CreateList; the tooltip, double-click and show-file handlers read the
        /// recent list again instead of using it.
        /// </summary>
        List<string> RecentFileList;
        public SimpleWelcomeCenter(WelComeCenterSettings welComeCenterSettings)
        {


            InitializeComponent();

            // Must be assigned before checkBox1.Checked is set below, because that assignment can
            // raise CheckedChanged, whose handler writes into mWelComeCenterSettings.
            mWelComeCenterSettings = welComeCenterSettings;
            SetupUI(DialogStyeE.FixedSingleE, welComeCenterSettings.FileIcon);

            checkBox1.Checked = mWelComeCenterSettings.ShowWelcomeCenterOnStartUp;

            File2Open = string.Empty;


            Icon = mWelComeCenterSettings.AppIcon;


            this.AllowDrop = true;
            this.DragEnter += new DragEventHandler(Form1_DragEnter);
            this.DragDrop += new DragEventHandler(Form1_DragDrop);

            // Runs last so the grid is built after the form's controls and settings are ready; it
            // also sets the initial enabled state of buttonOpen.
            CreateList();


        }

        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get an effect; any other data keeps the default None, so the form
            // refuses the drop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);
                // A drop of two or more files is ignored rather than opening only the first.
                if (files.Length != 1)
                {
                    return;
                }
                string FileName = files[0];
                string Ext = Path.GetExtension(FileName);
                // FileType holds a pattern such as "*.abc", so the dropped file's extension gets a
                // leading "*" before the comparison. Case is ignored, so "*.ABC" matches "*.abc".
                if (mWelComeCenterSettings.FileType.Equals("*" + Ext, StringComparison.OrdinalIgnoreCase))
                {
                    this.File2Open = FileName;
                    LoadFile = ActionE.LoadE;
                    this.Close();
                }
            }
            catch
            {

            }
        }

        private void Close_Button_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Compares the two arrays element by element with ordinal Equals, e.g. {"x","y"} against
        /// {"x","z"} gives false; any mismatch also rebuilds the grid as a side effect.
        /// </summary>
        private bool checkList(string[] a, string[] b)
        {
            bool res = true;
            if (a.Length != b.Length)
            {
                res = false;
            }

            if (res)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    if (!a[i].Equals(b[i]))
                    {
                        res = false;
                    }
                }
            }
            if (!res)
            {
                CreateList();
            }
            return res;
        }

        private void WelcomeCenter_Shown(object sender, EventArgs e)
        {

        }

        private void CreateList()
        {

            // Example: "C:\p\a.abc" is shown as "a.abc", and the tooltip handler supplies the full
            // path.
            RecentFileList = HelpMenu.RecentsToolStripMenuItem.RecentList();
            List<string> FileNames = new List<string>();
            foreach (string FileName in RecentFileList)
            {
                FileNames.Add(Path.GetFileName(FileName));
            }

            RegenerateData(RecenlyLayoutPanel, FILE_NAME, FileNames, mWelComeCenterSettings.FileIcon);
            // Clearing the selection and the current cell keeps the first row from being
            // preselected, so CheckSelection disables buttonOpen until the user picks a row. An
            // empty list gives a grid with no rows.
            RecenlyLayoutPanel.ClearSelection();

            RecenlyLayoutPanel.CurrentCell = null;
            
            CheckSelection();
        }    
        /// <summary>
        /// When icon is non-null, every row gets the icon's bitmap in column 0 and the name in column
        /// 1. The values passed to Rows.Add must follow that column order. An empty list yields the
        /// columns with no rows.
        /// </summary>
        public static DataTable GetResultsTable(string tableName, List<string> elements, Icon icon)
        {
            DataTable table = new DataTable();
            if (icon != null)
                table.Columns.Add("", typeof(Bitmap));
            table.Columns.Add(tableName, typeof(string));

            foreach (var data in elements)
            {
                // ToBitmap makes a new bitmap for each row.
                if (icon != null)
                    table.Rows.Add(icon.ToBitmap(), data);
                else
                    table.Rows.Add(data);
            }
            return table;
        }


        private static void RegenerateData(DataGridView myTable, string tableName, List<string> elements, Icon icon)
        {
            myTable.MultiSelect = false;
            myTable.ReadOnly = true;
            myTable.RowHeadersVisible = false;
            myTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            myTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            myTable.DataSource = GetResultsTable(tableName, elements, icon);
            int columnindex = 0;

            if(icon != null)
            {
                var column0 = myTable.Columns[columnindex];
                column0.SortMode = DataGridViewColumnSortMode.NotSortable;
                column0.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                ((DataGridViewImageColumn)column0).ImageLayout = DataGridViewImageCellLayout.Zoom;
                column0.HeaderText = "";
                column0.Width = 30;
                columnindex++;
            }
         
            var column1 = myTable.Columns[columnindex];
            column1.SortMode = DataGridViewColumnSortMode.NotSortable;
            column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            column1.FillWeight = 100;
            myTable.Refresh();

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            mWelComeCenterSettings.ShowWelcomeCenterOnStartUp = checkBox1.Checked;
        }

        private void RecenlyLayoutPanel_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {

            // Rows outside the list, such as the header row with index -1, get an empty tooltip.
            List<string> list = HelpMenu.RecentsToolStripMenuItem.RecentList();

            string recentFile = "";
            if (e.RowIndex >= 0 && e.RowIndex < list.Count)
            {
                recentFile = list[e.RowIndex];
            }

            e.ToolTipText = recentFile;
        }

        /// <summary>
        /// A null array gives an empty list instead of throwing.
        /// </summary>
        private List<string> ToList(string[] array)
        {
            List<string> result = new List<string>();
            if (array != null)
            {
                for(int i =0; i < array.Length; i++)
                {
                    result.Add(array[i]);
                }
            }
            return result;
        }

        void MouseEventHandler_ChangeProjectFolder(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();

            // The dialog result is not checked; the path is applied whenever it names an existing
            // directory.
            folderBrowserDialog1.ShowDialog();
            if (Directory.Exists(folderBrowserDialog1.SelectedPath))
            {
                SetWelcomeCenterProjectPath(folderBrowserDialog1.SelectedPath);
                CreateList();
            }
        }
        void MouseEventHandler_ChangeDemoFolder(object sender, EventArgs e)
        {
            if (Directory.Exists(demoFolder))
            {
                SetWelcomeCenterProjectPath(demoFolder);
                CreateList();
            }
        }

        void MouseEventHandler_ShowFile(object sender, EventArgs e)
        {
            int n = -1;
            // openRecenly is set true by every grid click; when it is false, n stays -1 and the
            // range check below returns.
            if (openRecenly)
            {
                if (this.RecenlyLayoutPanel.CurrentCell == null)
                {
                    return;
                }
                n = this.RecenlyLayoutPanel.CurrentCell.RowIndex;
            }
            List<string> list = HelpMenu.RecentsToolStripMenuItem.RecentList();
            if (n < 0 || n >= list.Count)
            {
                return;
            }
            // Opens the folder that holds the file, e.g. "C:\p\a.abc" opens "C:\p".
            string str = Path.GetDirectoryName(list[n]);
            if (Directory.Exists(str))
            {
                Process.Start("explorer.exe", str);
            }
        }

        private void buttonClearList_Click(object sender, EventArgs e)
        {
            // Clears the shared recent list itself, not just this grid, then rebuilds the now
            // empty grid.
            HelpMenu.RecentsToolStripMenuItem.ClearItems();
            CreateList();
        }

        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            LoadFile = ActionE.OpenE;
            this.Close();
        }

        /// <summary>
        /// Reacts only to right clicks, and shows the menu only when a data row is current, at the
        /// cursor position converted to client coordinates.
        /// </summary>
        void MenuRightMouse(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            bool rowIsCurrent = this.RecenlyLayoutPanel.CurrentCell != null && this.RecenlyLayoutPanel.CurrentCell.RowIndex != -1;
            ContextMenu contextMenu = new ContextMenu();
            if (rowIsCurrent)
            {
                contextMenu.MenuItems.Add(new MenuItem("Open file location…", new EventHandler(MouseEventHandler_ShowFile)));
            }
            if (rowIsCurrent)
            {
                contextMenu.Show(this, this.PointToClient(Cursor.Position));
                return;
            }
        }

        private bool openRecenly = true;
        private void RecenlyLayoutPanel_MouseClick(object sender, MouseEventArgs e)
        {
            openRecenly = true;
            // The menu runs first and CheckSelection after it, so buttonOpen follows the current
            // cell the click produced.
            MenuRightMouse(sender, e);
            CheckSelection();
        }

        private void RecenlyLayoutPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (RecenlyLayoutPanel.CurrentCell == null)
            {
                return;
            }
            // The grid row index is used directly as the index into the re-read recent list, which
            // matches only while the rows keep the list's order.
            int rowIndex = RecenlyLayoutPanel.CurrentCell.RowIndex;

            if (rowIndex >= 0)
            {
                List<string> list = HelpMenu.RecentsToolStripMenuItem.RecentList();
                this.File2Open = list[rowIndex];
                LoadFile = ActionE.LoadE;
                Close();
            }
        }

        private void CheckSelection()
        {
            // buttonOpen is enabled only when a real data row is current; a null cell or a header
            // row disables it.
            if (this.RecenlyLayoutPanel.CurrentCell != null )
            {
                if (this.RecenlyLayoutPanel.CurrentCell.RowIndex >= 0)
                { 
                    this.buttonOpen.Enabled = true;
                    return;
                }

            }
            this.buttonOpen.Enabled = false;
            return;
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            if (RecenlyLayoutPanel.CurrentCell != null)
            {
                if (RecenlyLayoutPanel.CurrentCell.RowIndex >= 0)
                {
                    // Reuses the double-click path, which reads neither sender nor the event
                    // arguments, so passing null is accepted.
                    RecenlyLayoutPanel_MouseDoubleClick(this, null);
                    return;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Close_Button carries DialogResult.Cancel and is the form's CancelButton, so Escape
        /// closes the dialog without setting LoadFile.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleWelcomeCenter));
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.RecenlyLayoutPanel = new System.Windows.Forms.DataGridView();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.Close_Button = new System.Windows.Forms.Button();
            this.buttonClearList = new System.Windows.Forms.Button();
            this.buttonOpenFile = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecenlyLayoutPanel)).BeginInit();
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
            // buttonOpen
            // 
            resources.ApplyResources(this.buttonOpen, "buttonOpen");
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // SimpleWelcomeCenter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Close_Button;
            this.Controls.Add(this.buttonOpen);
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
            this.Name = "SimpleWelcomeCenter";
            this.Shown += new System.EventHandler(this.WelcomeCenter_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecenlyLayoutPanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private Label label3;
        private PictureBox pictureBox1;
        /// <summary>
        /// The recent-files grid, set to select whole rows, one at a time, with no user edits.
        /// </summary>
        private DataGridView RecenlyLayoutPanel;
        private Label label2;
        private CheckBox checkBox1;
        private Button Close_Button;
        private Button buttonClearList;
        private Button buttonOpenFile;
        private Button buttonOpen;
        #endregion
    }
}
