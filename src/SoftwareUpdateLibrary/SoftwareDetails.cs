/*
 * Describes one product entry from the downloaded update list, with the XML element names used to
 * read it. It also compares version strings so SoftwareUpdate can tell whether a listed version is
 * newer than the running one.
 */
using System;
namespace SoftwareUpdateLibrary
{
    public class SoftwareDetails
    {
        public const string ProductNameXML = "ProductName";
        public const string GUIDXML = "GUID";
        public const string InfoXML = "Info";
        public const string VersionXML = "Version";
        public const string UpdateURLXML = "UpdateURL";
        public string Name { get; set; }
        public string Version { get; set; }
        public string GUID { get; set; }
        public string Info { get; set; }
        public string UpdateURL { get; set; }
        // ReSharper disable InconsistentNaming
        public SoftwareDetails(string guid = "",
            string version = "",
            string name = "",
            string info = "")
        {
            // UpdateURL is not set here and stays null until assigned.
            Name = name;
            Version = version;
            Info = info;
            GUID = guid;
        }

        /// <summary>
        /// Get 4 digit Version
        /// </summary>
        /// <param name="tmp"></param>
        /// <returns></returns>
        private static Version FixVersion(Version tmp)
        {
            return new Version(tmp.Major,
                tmp.Minor >= 0 ? tmp.Minor : 0,
                tmp.Build >= 0 ? tmp.Build : 0,
                tmp.Revision >= 0 ? tmp.Revision : 0);
        }

        /// <summary>
        /// Pass in strings divided with a comma i.e. 2.1.1.0
        /// </summary>
        /// <param name="strA"></param>
        /// <param name="strB"></param>
        /// <returns></returns>
        public static int CompareVersions(string strA, string strB)
        {
            // Commas become dots, so "2,1,1,0" parses as 2.1.1.0. A string with fewer than two
            // parts, or with non-numeric parts, makes the Version constructor throw.
            Version testA = FixVersion(new Version(strA.Replace(",", ".")));
            Version testB = FixVersion(new Version(strB.Replace(",", ".")));
            return testA.CompareTo(testB);
        }
    }
}
