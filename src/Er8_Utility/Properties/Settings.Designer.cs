namespace Er8_Utility.Properties
{
    /// <summary>
    /// The user settings Er8Utility reads and saves. The defaults describe a first start: the
    /// previous version's settings are still to be pulled in, update checks are not yet chosen and
    /// the welcome center is shown.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool UpdateSettings
        {
            get { return (bool)this["UpdateSettings"]; }
            set { this["UpdateSettings"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool CheckForUpdates
        {
            get { return (bool)this["CheckForUpdates"]; }
            set { this["CheckForUpdates"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0001-01-01T00:00:00")]
        public System.DateTime LastCheckedDate
        {
            get { return (System.DateTime)this["LastCheckedDate"]; }
            set { this["LastCheckedDate"] = value; }
        }

        /// <summary>
        /// A Frequency2CheckE value; 0 is NotSetE, so the first start asks.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int FreqencyOfChecking
        {
            get { return (int)this["FreqencyOfChecking"]; }
            set { this["FreqencyOfChecking"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool ShowWelcomeCenterOnStartUp
        {
            get { return (bool)this["ShowWelcomeCenterOnStartUp"]; }
            set { this["ShowWelcomeCenterOnStartUp"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string WelcomeCenterProjectHome
        {
            get { return (string)this["WelcomeCenterProjectHome"]; }
            set { this["WelcomeCenterProjectHome"] = value; }
        }
    }
}
