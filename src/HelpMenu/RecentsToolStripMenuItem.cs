using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace HelpMenu
{
    /// <summary>
    /// The files opened or saved lately, newest first and each once. The list is kept in a text
    /// file in the user's application data folder, so it lasts from one run to the next.
    /// </summary>
    public static class RecentsToolStripMenuItem
    {
        private static string ListFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    Application.ProductName, "RecentFiles.txt");
            }
        }

        public static List<string> RecentList()
        {
            if (!File.Exists(ListFile))
                return new List<string>();
            return File.ReadAllLines(ListFile).Where(line => line.Length > 0).ToList();
        }

        /// <summary>
        /// The path is stored in full and moved to the top when it is already listed.
        /// </summary>
        public static void AddRecentItem(string path)
        {
            var fullPath = Path.GetFullPath(path);
            var list = RecentList();
            list.Remove(fullPath);
            list.Insert(0, fullPath);
            Save(list);
        }

        public static void ClearItems()
        {
            Save(new List<string>());
        }

        private static void Save(List<string> list)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ListFile));
            File.WriteAllLines(ListFile, list);
        }
    }
}
