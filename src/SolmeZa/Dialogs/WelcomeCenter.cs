/*---------------------------------------------------------------------------
 Dialog/Form to show Welcome Screen
------------------------------------------------------------------------------*/
#region NameSpaces
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
#region  FileSystem - System.IO
using System.IO;
#endregion
#region  Process
using System.Diagnostics;
#endregion
#endregion // NameSpaces

namespace SolmeZa.Dialogs
{
    /// <summary>
    /// Title      : Dialog/Form to Welcome Screen
    /// Language   : C#
    /// Framework  : .NET Version 4.0 Client Extended
    /// </summary>
    public partial class WelcomeCenter : DialogBaseClass
    {
        #region DataMembers

        /// <summary>
        /// Name of the folder next to the executable that holds the demo files.
        /// GetWelcomeCenterProjectPath combines it with the executable's folder to build the
        /// default project location.
        /// </summary>
        private const string DEMO_FILES = "Demo Files";
        /// <summary>
        /// Label texts for the folder in use. The second one is replaced by the folder's own name
        /// whenever that name can be worked out from the path.
        /// </summary>
        private const string DEMO_FOLDER = "Demo Folder";
        private const string PROJECT_FOLDER = "Project Folder";
        /// <summary>
        /// Header of the text column in both grids, passed to RegenerateData as the column title.
        /// </summary>
        private const string FILE_NAME = "File Name";

        /// <summary>
        /// Tells the caller how the dialog ended. It becomes LoadE together with File2Open when a
        /// file is chosen, and OpenE from the open-file button. It stays NothingE when the dialog
        /// is closed any other way.
        /// </summary>
        public ActionE LoadFile = ActionE.NothingE;
        /// <summary>
        /// Recent-file paths as read by CreateList. The other handlers call RecentList again rather
        /// than reuse this list, and index the fresh result by grid row.
        /// </summary>
        private List<string> RecentFileList;

        /// <summary>
        /// Stays null until GetWelcomeCenterProjectPath first runs. The constructor reaches that
        /// call through CreateList and GetProjectFiles, unless the executing assembly's folder
        /// comes back null.
        /// </summary>
        private string demoFolder;

        /// <summary>
        /// Settings object shared with the caller. The dialog writes WelcomeCenterProjectHome and
        /// ShowWelcomeCenterOnStartUp back into it, so changes stay visible after the dialog
        /// closes.
        /// </summary>
        WelComeCenterSettings mWelComeCenterSettings;
        #endregion // DataMembers

        #region Defines

        public enum ActionE
        {
            NothingE,
            LoadE,
            OpenE,
        }

        #endregion // Defines

        #region Methods
        /// <summary>
        /// Resolves the folder to list and, as a side effect, sets labelProject. A missing or empty
        /// stored folder is replaced by the demo folder, and that fallback is saved into the
        /// settings.
        /// </summary>
        private string GetWelcomeCenterProjectPath()
        {
            if (demoFolder == null)
            {
                string exeFolder = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                demoFolder = System.IO.Path.Combine(exeFolder, DEMO_FILES);
            }

            string myFolder = mWelComeCenterSettings.WelcomeCenterProjectHome;
            // A folder that was deleted since it was stored counts as unset, so the grid falls
            // back to the demo files instead of failing to list.
            if (string.IsNullOrEmpty(myFolder) || !Directory.Exists(myFolder))
            {
                mWelComeCenterSettings.WelcomeCenterProjectHome = demoFolder;
                myFolder = demoFolder;
            }

            labelProject.Text = (myFolder == demoFolder) ? DEMO_FOLDER : PROJECT_FOLDER;

            // For a custom folder the label shows only its last path segment. For example,
            // "D:\Work\Pump" gives "Pump". A path with no backslash splits into one part, so the
            // label keeps PROJECT_FOLDER.
            if (myFolder != demoFolder)
            {
                try
                {
                    string[] folders = myFolder.Split('\\');
                    if (folders.Length > 1)
                    {
                        string finalFolder = folders[folders.Length - 1];
                        // Long names are cut to 22 characters plus an ellipsis. A 30-character
                        // folder name shows its first 22 characters followed by "…".
                        if (finalFolder.Length > 22)
                        {
                            labelProject.Text = finalFolder.Substring(0, Math.Min(finalFolder.Length, 22)) + "…";
                        }
                        else
                        {
                            labelProject.Text = finalFolder;
                        }
                    }
                }
                catch
                {
                    // Inside this branch myFolder never equals demoFolder, so this always restores
                    // PROJECT_FOLDER.
                    labelProject.Text = (myFolder == demoFolder) ? DEMO_FOLDER : PROJECT_FOLDER;
                }
            }

            // Equal to myFolder here, because the fallback above has already been written into the
            // settings.
            return mWelComeCenterSettings.WelcomeCenterProjectHome;
        }

        /// <summary>
        /// Only stores the path. Callers follow it with CreateList so that the grid and the label
        /// match the new folder.
        /// </summary>
        private void SetWelcomeCenterProjectPath(String newPath)
        {
            mWelComeCenterSettings.WelcomeCenterProjectHome = newPath;
        }
        #endregion // Methods

        #region Properties
        /// <summary>
        /// Full path of the chosen file. It stays empty unless a double click, the open button or a
        /// file drop picks one.
        /// </summary>
        public string File2Open { get; private set; }
        #endregion // Properties

        #region Init
        #region Variables
        /// <summary>
        /// Which grid was last clicked. MenuRightMouse and MouseEventHandler_ShowFile act on that
        /// grid.
        /// </summary>
        bool openRecenly = true;
        #endregion

        /// <summary>
        /// The order matters. Controls must exist before anything touches them, and the settings
        /// must be stored before checkBox1.Checked is set, because that raises CheckedChanged,
        /// whose handler writes to mWelComeCenterSettings. CreateList runs last because it needs
        /// both.
        /// </summary>
        public WelcomeCenter(WelComeCenterSettings welComeCenterSettings)
        {
            InitializeComponent();
            mWelComeCenterSettings = welComeCenterSettings;

            SetupUI(DialogStyeE.FixedSingleE, welComeCenterSettings.FileIcon);

            checkBox1.Checked = mWelComeCenterSettings.ShowWelcomeCenterOnStartUp;

            File2Open = String.Empty;
            Icon = mWelComeCenterSettings.AppIcon;

            // Code to allow drag and drop upon form
            // Make sure that form property AllowDrop is set to true
            this.AllowDrop = true;
            this.DragEnter += new DragEventHandler(Form1_DragEnter);
            this.DragDrop += new DragEventHandler(Form1_DragDrop);
            CreateList();
        }

        #endregion // Init

        #region EventHandlers

        /// <summary>
        /// EVENT HANDLER DEFINITION:  Handle Drag Enter 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Form1_DragEnter(object sender, DragEventArgs e)
        {
            // For now only recognize files
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only file drops get an effect. Any other data keeps the default effect of none,
                // so it cannot be dropped.
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// EVENT HANDLER DEFINITION:  Handle drop into and Load panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Form1_DragDrop(object sender, DragEventArgs e)
        {
            // Any failure during the drop, such as data that is not a string array, is swallowed
            // and the dialog stays open.
            try
            {
                // Only accept a single dropped file
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Dropping several files at once does nothing. Only a single file is taken.
                if (files.Length != 1)
                {
                    return;
                }

                string filePath = files[0];
                // GetExtension keeps the leading dot. So "C:\a\b.ext" gives ".ext", which is
                // compared as "*.ext" with the FileType pattern.
                string ext = System.IO.Path.GetExtension(filePath);
                // FileType is used both as a Directory.GetFiles pattern and, here, as "*" plus an
                // extension. The comparison ignores case, as the folder listing does.
                if (mWelComeCenterSettings.FileType.Equals("*" + ext, StringComparison.OrdinalIgnoreCase))
                {
                    // The result is set before Close so the caller can read File2Open and LoadFile
                    // once the dialog has closed.
                    File2Open = filePath;
                    LoadFile = ActionE.LoadE;
                    Close();
                }
            }
            catch
            {
                // Shouldn't get an error but if so...
            }

        }        

        /// <summary>
        /// EVENT HANDLER DEFINITION:  Handles Close button event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Close_Button_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion // EventHandlers

        #region Methods

        /// <summary>
        /// Lists full paths that match FileType in the current project folder. It returns null when
        /// the listing throws, or when the executing assembly's folder is null. It also refreshes
        /// labelProject through GetWelcomeCenterProjectPath. Callers index the result by grid row,
        /// so the listing must come back in the same order each time.
        /// </summary>
        private string[] GetProjectFiles()
        {
            string thisExecutableNamePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            if (thisExecutableNamePath != null)
            {
                string[] files;
                try
                {
                    // The pattern may match no files, which gives an empty array, not null.
                    files = Directory.GetFiles(GetWelcomeCenterProjectPath(), mWelComeCenterSettings.FileType);
                }
                catch
                {
                    files = null;
                }
                return files;
            }
            return null;
        }

        /// <summary>
        /// Compares two arrays element by element with ordinal Equals and calls CreateList when
        /// they differ. For example, {"a","b"} against {"a","c"} returns false and rebuilds both
        /// grids. Arrays of different lengths differ at once. Either argument being null throws.
        /// </summary>
        private bool checkList(string[] myArray, string[] fileArray)
        {
            bool sameFlag = true;

            if (myArray.Length != fileArray.Length)
            {
                sameFlag = false;
            }

            if (sameFlag)
            {
                for (int i = 0; i < myArray.Length; i++)
                {
                    if (!myArray[i].Equals(fileArray[i]))
                    {
                        sameFlag = false;
                    }
                }
            }
            if (!sameFlag)
            {
                CreateList();
            }
            return sameFlag;
        }
        #endregion // Methods

        #region Methods

        private void WelcomeCenter_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds both grids from the recent list and the project folder. It then clears every
        /// selection and current cell, so the dialog starts with nothing chosen and the Open button
        /// disabled.
        /// </summary>
        private void CreateList()
        {
            // The row order in the recent grid is the order of this list. The tooltip,
            // double-click and show-file handlers depend on that.
            RecentFileList = HelpMenu.RecentsToolStripMenuItem.RecentList();
            List<string> list = new List<string>();

            foreach (string item in RecentFileList)
            {
                // Only the file name is shown. The full path appears as the cell's tooltip.
                list.Add(Path.GetFileName(item));
            }

            RegenerateData(RecenlyLayoutPanel, FILE_NAME, list, mWelComeCenterSettings.FileIcon);
            RecenlyLayoutPanel.ClearSelection();
            // ClearSelection leaves the current cell in place, and the open and show-file logic
            // reads CurrentCell, so it is cleared as well.
            RecenlyLayoutPanel.CurrentCell = null;

            // Get project files and update UI if necessary
            string[] projectFiles = GetProjectFiles();

            // When the folder cannot be listed, the demo grid keeps the rows it had before.
            if (projectFiles != null)
            {
                list = new List<string>();
                if (projectFiles != null)
                {
                    foreach (string item in projectFiles)
                    {
                        list.Add(Path.GetFileName(item));
                    }
                }
                RegenerateData(DemoFilesLayoutPanel, FILE_NAME, list, mWelComeCenterSettings.FileIcon);
            }
            DemoFilesLayoutPanel.ClearSelection();
            DemoFilesLayoutPanel.CurrentCell = null;

            // Both grids were just cleared, so this leaves the Open button disabled.
            CheckSelection();
        }

        /// <summary>
        /// Builds a one-row-per-element table. When an icon is given, an untitled Bitmap column comes
        /// first and every row repeats the icon's bitmap. The second column is titled tableName.
        /// </summary>
        public static DataTable GetResultsTable(string tableName, List<string> elements, Icon icon)
        {
            DataTable table = new DataTable();

            if (icon != null)
            {
                // The icon column must come first, because RegenerateData formats column 0 as the
                // image column when an icon is given.
                table.Columns.Add("", typeof(Bitmap));
            }

            table.Columns.Add(tableName, typeof(string));
            foreach (string item in elements)
            {
                if (icon != null)
                {
                    // A new bitmap is made for each row. Two names with an icon give two rows,
                    // each holding a bitmap and a name. Without an icon each row holds only the
                    // name.
                    table.Rows.Add(new object[] { icon.ToBitmap(), item });
                }
                else
                {
                    table.Rows.Add(new object[] { item });
                }
            }

            return table;
        }

        /// <summary>
        /// Rebinds the grid to a new table and then formats the columns the grid generated from it.
        /// So the column setup must follow the DataSource assignment.
        /// </summary>
        private static void RegenerateData(DataGridView myTable, string tableName, List<string> elements, Icon icon)
        {
            myTable.MultiSelect = false;
            myTable.ReadOnly = true;
            myTable.RowHeadersVisible = false;

            myTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            myTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            myTable.DataSource = GetResultsTable(tableName, elements, icon);

            // Column positions depend on whether an icon column exists. The cast to
            // DataGridViewImageColumn relies on the grid generating an image column for a
            // Bitmap-typed data column.
            int i = 0;
            DataGridViewColumn column1;
            if (icon != null)
            {
                // With an icon, column 0 is a fixed 30-pixel image column that scales the bitmap
                // to fit. The text column then moves to index 1.
                column1 = myTable.Columns[i];
                column1.SortMode = DataGridViewColumnSortMode.NotSortable;
                column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                ((DataGridViewImageColumn)column1).ImageLayout = DataGridViewImageCellLayout.Zoom;
                column1.HeaderText = "";
                column1.Width = 30;
                i++;
            }
            DataGridViewColumn column2 = myTable.Columns[i];
            column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // The name column takes the rest of the grid's width.
            column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            column2.FillWeight = 100f;
            myTable.Refresh();
        }


        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Written to the shared settings at once. Closing the dialog does not undo it.
            mWelComeCenterSettings.ShowWelcomeCenterOnStartUp = checkBox1.Checked;
        }

        private void RecenlyLayoutPanel_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            List<string> myList = HelpMenu.RecentsToolStripMenuItem.RecentList();
            string getString = "";
            // The recent list is read again for each tooltip. A row beyond its end gets an empty
            // tooltip instead of an exception.
            if (e.RowIndex >= 0 && e.RowIndex < myList.Count)
            {
                getString = myList[e.RowIndex];
            }
            e.ToolTipText = getString;
        }

        private void DemoFilesLayoutPanel_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // The project folder is listed again on each tooltip request, so the row is matched by
            // position in a fresh listing.
            string[] myList = GetProjectFiles();
            string getString = "";
            // A folder that can't be listed gives no list and no tooltip.
            if (myList != null && e.RowIndex >= 0 && e.RowIndex < myList.Length)
            {
                getString = myList[e.RowIndex];
            }
            e.ToolTipText = getString;
        }
        /// <summary>
        /// A null array gives an empty list. Callers can then bounds-check it without testing for
        /// null.
        /// </summary>
        private List<string> ToList(string[] array)
        {
            List<string> r = new List<string>();
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    r.Add(array[i]);
                }
            }
            return r;
        }
        #region EventHandlers

        private void MouseEventHandler_ChangeProjectFolder(object sender, EventArgs e)
        {
            // The dialog's result is not read. After a cancel, SelectedPath is whatever the dialog
            // holds, and the existence check below decides whether anything changes.
            var dialog = new FolderBrowserDialog();
            dialog.ShowDialog();
            //  Check that the specified path exists 
            if (Directory.Exists(dialog.SelectedPath))
            {
                SetWelcomeCenterProjectPath(dialog.SelectedPath);
                CreateList();
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Reverts to the demo folder, but only if it exists. A null demoFolder fails
        /// Directory.Exists, so nothing changes.
        /// </summary>
        private void MouseEventHandler_ChangeDemoFolder(object sender, EventArgs e)
        {
            //  Check that the specified path exists 
            if (Directory.Exists(demoFolder))
            {
                SetWelcomeCenterProjectPath(demoFolder);
                CreateList();
            }
        }


        /// <summary>
        /// Opens Explorer on the folder that contains the file in the current row of the
        /// last-clicked grid. Nothing happens if there is no current row, the row is outside the
        /// freshly read list, or the folder no longer exists.
        /// </summary>
        private void MouseEventHandler_ShowFile(object sender, EventArgs e)
        {
            int n = -1;
            if (openRecenly)
            {
                if (RecenlyLayoutPanel.CurrentCell == null)
                {
                    return;
                }

                n = RecenlyLayoutPanel.CurrentCell.RowIndex;
            }
            else
            {
                if (DemoFilesLayoutPanel.CurrentCell == null)
                {
                    return;
                }
                n = DemoFilesLayoutPanel.CurrentCell.RowIndex;
            }

            List<string> myList;

            if (openRecenly)
            {
                myList = HelpMenu.RecentsToolStripMenuItem.RecentList();
            }
            else
            {
                myList = ToList(GetProjectFiles());
            }

            if (n < 0 || n >= myList.Count)
            {
                return;
            }

            string folder = Path.GetDirectoryName(myList[n]);
            if (Directory.Exists(folder))
            {
                Process.Start("explorer.exe", folder);
            }
        }

        private void buttonClearList_Click(object sender, EventArgs e)
        {
            // Clears the recent entries, then rebuilds both grids so the recent grid shows the
            // empty list.
            HelpMenu.RecentsToolStripMenuItem.ClearItems();
            CreateList();
        }

        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            // No path is set here. File2Open stays empty and the caller decides how to pick a
            // file.
            LoadFile = ActionE.OpenE;
            Close();
        }
        /// <summary>
        /// Builds a context menu on right click only. The recent grid gets an entry only when it
        /// has a current row. The project grid always offers the two folder choices, so its menu
        /// always appears.
        /// </summary>
        private void MenuRightMouse(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                bool gotCurrentCell;
                if (openRecenly)
                {
                    gotCurrentCell = RecenlyLayoutPanel.CurrentCell != null &&
                           RecenlyLayoutPanel.CurrentCell.RowIndex != -1;
                }
                else
                {
                    gotCurrentCell = DemoFilesLayoutPanel.CurrentCell != null &&
                           DemoFilesLayoutPanel.CurrentCell.RowIndex != -1;
                }

                var cm = new ContextMenu();
                if (gotCurrentCell)
                {
                    cm.MenuItems.Add(new MenuItem("Open file location…", new EventHandler(MouseEventHandler_ShowFile)));
                }
                if(!openRecenly)
                {
                    cm.MenuItems.Add(new MenuItem("Select custom location…", new EventHandler(MouseEventHandler_ChangeProjectFolder)));
                    cm.MenuItems.Add(new MenuItem("Reset to Demo Folder", new EventHandler(MouseEventHandler_ChangeDemoFolder)));
                }

                if (gotCurrentCell || !openRecenly)
                {
                    // Cursor.Position is in screen coordinates. Show expects a point relative to
                    // this form, hence the conversion.
                    cm.Show(this, PointToClient(Cursor.Position));
                }
            }

        }

        private void DemoFilesLayoutPanel_MouseClick(object sender, MouseEventArgs e)
        {
            // The grid flag is set before the menu is built, so the menu items act on the grid
            // that was clicked.
            openRecenly = false;
            MenuRightMouse(sender, e);
        }

        private void RecenlyLayoutPanel_MouseClick(object sender, MouseEventArgs e)
        {
            openRecenly = true;
            MenuRightMouse(sender, e);
        }

        /// <summary>
        /// Loads the file in the current recent row by indexing a freshly read recent list.
        /// buttonOpen_Click also calls this with null event arguments, which are not read.
        /// </summary>
        private void RecenlyLayoutPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (RecenlyLayoutPanel.CurrentCell == null)
            {
                return;
            }

            int n = RecenlyLayoutPanel.CurrentCell.RowIndex;
            if (n >= 0)
            {
                List<string> myList = HelpMenu.RecentsToolStripMenuItem.RecentList();
                File2Open = myList[n];
                LoadFile = ActionE.LoadE;
                Close();
            }
        }

        private void DemoFilesLayoutPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (DemoFilesLayoutPanel.CurrentCell == null)
            {
                return;
            }

            int n = DemoFilesLayoutPanel.CurrentCell.RowIndex;
            if (n >= 0)
            {
                // The folder is listed again at this point; a failed listing opens nothing.
                string[] fileList = GetProjectFiles();
                if (fileList == null || fileList.Length <= n)
                {
                    return;
                }

                File2Open = fileList[n];
                LoadFile = ActionE.LoadE;
                Close();
            }
        }

        /// <summary>
        /// Guards against the two SelectionChanged handlers re-entering each other. Clearing one
        /// grid can raise that grid's SelectionChanged, and without this flag it would clear the
        /// grid the user just selected in.
        /// </summary>
        bool clearingSelection = false;

        private void DemoFilesLayoutPanel_SelectionChanged(object sender, EventArgs e)
        {
            if (clearingSelection)
            {
                return;
            }
            clearingSelection = true;
            RecenlyLayoutPanel.ClearSelection();
            RecenlyLayoutPanel.CurrentCell = null;
            clearingSelection = false;
            CheckSelection();
        }

        private void RecenlyLayoutPanel_SelectionChanged(object sender, EventArgs e)
        {
            if (clearingSelection)
            {
                return;
            }
            clearingSelection = true;
            DemoFilesLayoutPanel.ClearSelection();
            DemoFilesLayoutPanel.CurrentCell = null;
            clearingSelection = false;
            CheckSelection();
        }

        /// <summary>
        /// Enables Open when either grid has a current row with a valid index. Otherwise Open is
        /// disabled.
        /// </summary>
        private void CheckSelection()
        {
            if (RecenlyLayoutPanel.CurrentCell != null && RecenlyLayoutPanel.CurrentCell.RowIndex >= 0)
            {
                buttonOpen.Enabled = true;
                return;
            }
            if (DemoFilesLayoutPanel.CurrentCell != null && DemoFilesLayoutPanel.CurrentCell.RowIndex >= 0)
            {
                buttonOpen.Enabled = true;
                return;
            }
            buttonOpen.Enabled = false;
        }

        /// <summary>
        /// The recent grid takes precedence. Its row is opened first, even if the project grid also
        /// has a current cell.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            if (RecenlyLayoutPanel.CurrentCell != null && RecenlyLayoutPanel.CurrentCell.RowIndex >= 0)
            {
                RecenlyLayoutPanel_MouseDoubleClick(this, null);
                return;
            }
            if (DemoFilesLayoutPanel.CurrentCell != null && DemoFilesLayoutPanel.CurrentCell.RowIndex >= 0)
            {
                DemoFilesLayoutPanel_MouseDoubleClick(this, null);
                return;
            }
        }

        #endregion

        #endregion // Methods
    }       // End class WelcomeCenter
}       // End namespace SolmeZa.Dialogs
