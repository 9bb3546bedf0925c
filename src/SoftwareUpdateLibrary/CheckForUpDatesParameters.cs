/*
 * Holds the update-check settings: whether checks are on, when the last one happened and how often
 * to check. SoftwareUpdate reads and changes these in place.
 */
using System;
namespace SoftwareUpdateLibrary
{
    public class CheckForUpDatesParameters
    {
        public enum Frequency2CheckE
        {
            NotSetE,
            weeklyE,
            MonthlyE,
            QuarterlyE
        };
        public bool CheckForUpdates { get; set; }
        public DateTime LastCheckedDate { get; set; }
        public Frequency2CheckE Frequency2Check { get; set; }

        public CheckForUpDatesParameters(bool checkForUpdates,
            DateTime lastCheckedDate,
            int freq)
        {
            CheckForUpdates = checkForUpdates;
            LastCheckedDate = lastCheckedDate;
            // The int is cast unchecked; by enum order 0 is NotSetE, 1 weekly, 2 monthly and 3
            // quarterly.
            Frequency2Check = (Frequency2CheckE)freq;
        }
        public CheckForUpDatesParameters(bool checkForUpdates,
            DateTime lastCheckedDate,
            Frequency2CheckE freq)
        {
            CheckForUpdates = checkForUpdates;
            LastCheckedDate = lastCheckedDate;
            Frequency2Check = freq;
        }
        public void UpdateJustChecked()
        {
            // Local time, matching the DateTime.Now subtraction in TimeToCheckForUpdates.
            LastCheckedDate = DateTime.Now;
        }
    }
}
