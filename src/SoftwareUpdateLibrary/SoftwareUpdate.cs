/*
 * Decides when to look for software updates and runs the check. TimeToCheckForUpdates uses the
 * frequency and last-checked date in UpdateParameters, asking the user once when no frequency is
 * set. CheckForUpdate downloads the product list through a modal DownLoadingHttp dialog and parses
 * each /Products/Product element into mSoftwareDetails. It then shows an UpdatesWindow for the
 * first entry that matches the running product's GUID with a higher version. Both methods change
 * UpdateParameters in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using LanguageSupportNS;

namespace SoftwareUpdateLibrary
{
    public class SoftwareUpdate : SoftwareUpdateI
    {
        private readonly string _mUpdateUrl;
        // ReSharper disable once NotAccessedField.Local
        private readonly List<SoftwareDetails> mSoftwareDetails;
        private readonly SoftwareDetails mCurrentProduct;
        private CheckForUpDatesParameters mUpdateParameters;
        private readonly Icon mAppIcon;
        private readonly LanguageSupport _mLanguageSupport;
        public CheckForUpDatesParameters UpdateParameters
        {
            get
            {
                return mUpdateParameters;
            }
            set
            {
                mUpdateParameters = value;
            }
        }
        // ReSharper disable once MemberHidesStaticFromOuterClass
        public CheckForUpDatesParameters UpdateParameterI()
        {
            return mUpdateParameters;
        }

        /// <summary>
        /// True only when text arrived, every Product element parsed and at least one product was
        /// found.
        /// </summary>
        private bool DownLoadAndReadFile(Form parentWindow)
        {
            // Only this download's products count.
            mSoftwareDetails.Clear();
            // An empty string means nothing usable arrived: DownLoadLink returns empty on an
            // exception, and the dialog leaves WebPage empty unless the download finishes without
            // error.
            string fileProd = DownLoadLink(parentWindow, _mUpdateUrl);
            if (string.Empty != fileProd)
            {
                bool retCode = ImportXML(fileProd);
                if (retCode)
                {
                    if (mSoftwareDetails.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private string DownLoadLink(Form parentWindow, string link)
        {
            try
            {
                // ShowDialog blocks until the dialog closes itself after the download or a cancel.
                // WebPage is read before the using block disposes the form.
                using (var theDialog = new DownLoadingHttp(link, mAppIcon, _mLanguageSupport))
                {
                    theDialog.ShowDialog(parentWindow);
                    return theDialog.WebPage;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        private bool ImportXML(string data)
        {
            // original keeps the unmodified text for the retry below.
            string original = data;
            bool importFailed = false;
            // With no resolver, external DTDs and entities referenced by the downloaded text are
            // not fetched.
            var doc = new XmlDocument { XmlResolver = null };

            //FEFF is used as BOM in UTF8 encoding, need to remove this since XmlDocument.Load doesn't expect the XML there
            string findString = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
            if (data.StartsWith(findString))
            {
                data = data.Remove(0, findString.Length);
            }

            try
            {
                // If the trimmed text fails to parse, the untrimmed text is tried before giving up
                // with false.
                doc.LoadXml(data);
            }
            catch
            {
                try
                {
                    doc.LoadXml(original);
                }
                catch
                {
                    return false;
                }
            }
            // The absolute path matches only Product elements directly under a Products root.
            XmlNodeList nodeListProds = doc.SelectNodes("/Products/Product");
            if (nodeListProds != null)
                foreach (XmlNode node in nodeListProds)
                {
                    try
                    {
                        // A missing GUID, ProductName, Version or Info child makes the indexer
                        // return null and throw here. That product is skipped and the import is
                        // reported as failed, while later products are still read.
                        var prod = new SoftwareDetails
                        {
                            GUID = node[SoftwareDetails.GUIDXML].InnerText,
                            Name = node[SoftwareDetails.ProductNameXML].InnerText,
                            Version = node[SoftwareDetails.VersionXML].InnerText,
                            Info = node[SoftwareDetails.InfoXML].InnerText
                        };
                        try
                        {
                            // UpdateURL is optional; without it the product is kept with an empty
                            // URL.
                            prod.UpdateURL = node[SoftwareDetails.UpdateURLXML].InnerText;
                        }
                        catch
                        {
                            prod.UpdateURL = string.Empty;
                        }
                        mSoftwareDetails.Add(prod);
                    }
                    catch
                    {
                        importFailed = true;
                    }
                }
            // Products parsed around a failed one stay in mSoftwareDetails even though false is
            // returned.
            return !importFailed;
        }
        public SoftwareUpdate(string guid,
            string version,
            string downLoadLink,
            CheckForUpDatesParameters parameters,
            Icon icon,
            string LanuagePick = "en")
        {
            // formType is null, and an unsupported language pick falls back to English inside
            // LanguageSupport.
            _mLanguageSupport = new LanguageSupport("SoftwareUpdateLibrary.Properties.Resource", Assembly.GetExecutingAssembly(), LanuagePick, null);
            mCurrentProduct = new SoftwareDetails(guid, version, string.Empty, string.Empty);
            mSoftwareDetails = new List<SoftwareDetails>();
            _mUpdateUrl = downLoadLink;
            UpdateParameters = parameters;
            mAppIcon = icon;
        }
        public void UpDateCurrentLangauge(string LanuagePick)
        {
            // Unsupported picks switch to English; picking the current language does nothing.
            _mLanguageSupport.SwitchLanuages(LanuagePick);
        }
        public bool ShowPreferenceWindow(Form parentWindow)
        {
            using (var thePref = new PreferenceWindows(this, mAppIcon, _mLanguageSupport))
                thePref.ShowDialog(parentWindow);
            // Always true; the dialog result is not used.
            return true;
        }
        public bool TimeToCheckForUpdates(Form parentWindow)
        {
            if (UpdateParameters.Frequency2Check == CheckForUpDatesParameters.Frequency2CheckE.NotSetE)
            {
                var res =
                    MessageBox.Show(parentWindow, _mLanguageSupport.GetString("Updates_Frequency_Question", "This software can check at set times to see if new updates are available, would you like to enable this ?"),
                        _mLanguageSupport.GetString("Updates_Frequency_Title", "Enable Software Updates"), MessageBoxButtons.YesNo);
                if (res == DialogResult.No)
                {
                    UpdateParameters.CheckForUpdates = false;
                    // Storing a frequency while checks are off keeps this question from being
                    // asked again on later runs.
                    UpdateParameters.Frequency2Check = CheckForUpDatesParameters.Frequency2CheckE.QuarterlyE;
                    return false;
                }
                ShowPreferenceWindow(parentWindow);
            }
            if (!UpdateParameters.CheckForUpdates)
            {
                return false;
            }
            // Checked again after the preference window, in case the frequency is still NotSetE.
            if (UpdateParameters.Frequency2Check == CheckForUpDatesParameters.Frequency2CheckE.NotSetE)
            {
                return false;
            }
            bool update = false;
            // Example: monthly with the last check 31 days ago gives 31 >= 30, so a check is due.
            // A LastCheckedDate in the future gives negative days and never triggers.
            TimeSpan span = (DateTime.Now) - UpdateParameters.LastCheckedDate;
            double days = span.TotalDays;
            if (UpdateParameters.Frequency2Check == CheckForUpDatesParameters.Frequency2CheckE.weeklyE && days >= 7)
            {
                update = true;
            }
            else if (UpdateParameters.Frequency2Check == CheckForUpDatesParameters.Frequency2CheckE.MonthlyE && days >= 30)
            {
                update = true;
            }
            else if (UpdateParameters.Frequency2Check == CheckForUpDatesParameters.Frequency2CheckE.QuarterlyE && days >= 90)
            {
                update = true;
            }
            return update;
        }
        public bool CheckForUpdate(Form parentWindow, bool manualCheckWithUI)
        {
            bool validDownLoad = DownLoadAndReadFile(parentWindow);
            if (!validDownLoad || mSoftwareDetails == null || mSoftwareDetails.Count <= 0 || mCurrentProduct == null)
            {
                // Failures are silent for scheduled checks and are reported only when the user
                // started the check.
                if (manualCheckWithUI)
                {
                    MessageBox.Show(parentWindow,
                        _mLanguageSupport.GetString("Updates_Connection_Error", "Software updates was unable to connect to ralviVo server, please check the ralviVo web site for updates."),
                        _mLanguageSupport.GetString("Updates_Conection_Error_Title", "Failed to connect to the ralviVo server."), MessageBoxButtons.OK);
                }
                return false;
            }
            // Only a successful download counts as a check, so a failed scheduled check stays due
            // and is tried again next time.
            UpdateParameters.UpdateJustChecked();
            foreach (SoftwareDetails item in mSoftwareDetails)
            {
                // GUIDs are compared as exact, case-sensitive strings.
                if (item.GUID == mCurrentProduct.GUID)
                {
                    // Only a strictly higher version offers an update, and the first such match
                    // ends the check.
                    if (SoftwareDetails.CompareVersions(item.Version, mCurrentProduct.Version) > 0)
                    {
                        using (var theDialog = new UpdatesWindow(mCurrentProduct, item, mAppIcon, _mLanguageSupport))
                            theDialog.ShowDialog(parentWindow);
                        return true;
                    }
                }
            }
            // Reached when no listed product matches the GUID or none is newer.
            if (manualCheckWithUI)
            {
                MessageBox.Show(parentWindow,
                    _mLanguageSupport.GetString("Updates_Connection_UpToDate", "You are running the latest software."),
                    _mLanguageSupport.GetString("Updates_Connection_UpToDate_Title", "No Updates found."), 
                    MessageBoxButtons.OK);
            }
            return false;
        }
    }
}
