/*---------------------------------------------------------------------------
 Base forms helper
------------------------------------------------------------------------------*/
using System;
using System.Windows.Forms;

namespace SolmeZa
{
    /// <summary>
    /// Title      : Common form helper
    /// Language   : C#
    /// Framework  : .NET Version 4.0 Client Extended
    /// </summary>
    public class CommonFormHelpers : Form
    {

        #region Constructor
        /// <summary>
        ///     Constructor
        /// </summary>
        public CommonFormHelpers()
        {
            // Every form derived from this class enables debug logging into the per-user
            // application data folder. The static cleanup handler is attached to ApplicationExit
            // once, however many forms are constructed, and holds no form.
            ralviVo.DebugLogging.EnableLogging(Application.UserAppDataPath);
            Application.ApplicationExit -= OnApplicationExit;
            Application.ApplicationExit += OnApplicationExit;
        } // end constructor
        #endregion

        #region Methods
        public static string WindowVersionString(Version myVersion, string appName)
        {

            return appName + " " + VersionString(myVersion);
        }

        public bool IsReleaseVersion(Version myVersion)
        {
            // A revision of 3000 or more marks a release build.
            if (myVersion.Revision >= 3000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Revision bands: 3000 and above is a release, 2000 to 2999 is Beta, and below 2000 is
        /// Alpha. For example, 2.1.5.3001 gives "2.1.5", while 2.1.5.2010 gives "2.1.5.2010 Beta".
        /// MinorRevision is the low 16 bits of Revision, so for these values it equals Revision.
        /// </summary>
        public static string VersionString(Version myVersion)
        {
            string releaseString = "Alpha, Internal use only";
            bool showBuildNumber = false;
            if (myVersion.Revision >= 3000)
            {
                releaseString = "";
                showBuildNumber = true;
            }
            else if (myVersion.Revision >= 2000)
            {
                releaseString = "Beta";
            }

            return myVersion.Major.ToString() + "." + myVersion.Minor.ToString() + "." + myVersion.Build.ToString() +
                   (showBuildNumber ? "" : "." + myVersion.MinorRevision.ToString() + " " + releaseString);
        }

        protected static void OnApplicationExit(object sender, EventArgs e)
        {
            ralviVo.DebugLogging.CleanUp();
        }

		public void Activate(bool restoreIfMinimized)
		{
			// When restoreIfMinimized is set, a minimized window is restored before activation,
			// because activating it alone would leave it minimized.
			if (restoreIfMinimized && WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
			base.Activate();
		}
        #endregion // Methods

    } // end class CommonFormHelpers
} // end namespace SolmeZa
