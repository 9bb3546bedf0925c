/*
 * Holds the icons, file pattern, start-up flag and home project a welcome center is configured
 * with; the constructor sets every value once, and each stays writable through its public setter.
 */
using System;
using System.Drawing;

namespace SolmeZa.Dialogs
{
    public class WelComeCenterSettings
    {
        #region Properties
        public Boolean ShowWelcomeCenterOnStartUp { get; set; }

        public Icon AppIcon { get; set; }

        public Icon FileIcon { get; set; }

        public String FileType { get; set; }

        public String WelcomeCenterProjectHome { get; set; }

        #endregion

        #region Static Members
        public WelComeCenterSettings(Icon app, Icon file, String fileType, Boolean showWelcome, String homeProject)
        {
            AppIcon = app;
            FileIcon = file;
            // The extension is turned into a wildcard pattern, e.g. "txt" becomes "*.txt".
            FileType = "*." + fileType;
            ShowWelcomeCenterOnStartUp = showWelcome;
            WelcomeCenterProjectHome = homeProject;
        }
        #endregion
    }
}
