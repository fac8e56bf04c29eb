namespace Ralberel.Zalsalor.ClientAddin.Properties
{
    /// <summary>
    /// The feed browser's settings, read from the NAV client's configuration file.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Characters of an item's description that the feed page shows.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public int BodyLength
        {
            get { return ((int)(this["BodyLength"])); }
        }

        /// <summary>Seconds between two downloads of the feed; zero or less downloads it once.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int ReloadEverySeconds
        {
            get { return ((int)(this["ReloadEverySeconds"])); }
        }
    }
}
