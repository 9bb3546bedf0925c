using System.Windows.Forms;

namespace SoftwareUpdateLibrary
{
    /// <summary>
    /// Provides the common interface which must be used by any class which wants to initiate software update check.
    /// </summary>
    public interface SoftwareUpdateI
    {
        /// <summary>
        /// Shows the update software preferences.
        /// </summary>
        bool ShowPreferenceWindow(Form parentWindow);
        /// <summary>
        /// Check the remote accessible XML file containing the update details and proceeds accordingly.
        /// <para>If it is time to check for updates then this will call CheckForUpdates().</para>
        /// </summary>
        /// <param name="parentWindow">The parent window.</param>
        /// <returns>Returns true if file is available else will return false.</returns>
        bool TimeToCheckForUpdates(Form parentWindow);
        /// <summary>
        /// Will check for update and disply the form depending upon whether their is any update or not.
        /// <para>This function does not check for the TimeToCheck as it is assumed that if this function will be called then their is a user request to download the software update now.
        /// </para>
        /// </summary>
        /// <returns>Will retrun false if it cannot access the software update details or cannot find any software update or there is a problem with the PC in accessing the web.</returns>
        bool CheckForUpdate(Form parentWindow, bool manualCheckWithUI);

        /// <summary>
        /// Unlike the other members, this takes no parent window, so it cannot show a window
        /// through one.
        /// </summary>
        CheckForUpDatesParameters UpdateParameterI();

        /// <summary>
        /// Updates the current langauge.
        /// </summary>
        /// <param name="LanuagePick">The lanuage pick - English is default if not set.</param>
        void UpDateCurrentLangauge(string LanuagePick);
    }
}
