/*
 * Exposes three application-scoped, read-only settings from the add-in's configuration file
 * through one synchronized default instance. Any value missing from the file falls back to the
 * default in its attribute.
 */
namespace Ralberel.Zalsalor.Repository.MSOutlook.Properties
{
    /// <summary>
    /// The refresh timer's first delay and interval, and the file name of the user's options.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// The Synchronized wrapper lets the one shared instance be read from several threads.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Parsed as a TimeSpan: "00:00:03" is three seconds.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("00:00:03")]
        public global::System.TimeSpan InitialTimerDelay
        {
            get { return (global::System.TimeSpan)this["InitialTimerDelay"]; }
        }

        /// <summary>
        /// "00:01:00" is one minute.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("00:01:00")]
        public global::System.TimeSpan TimerInterval
        {
            get { return (global::System.TimeSpan)this["TimerInterval"]; }
        }

        /// <summary>
        /// A bare file name; the folder it lives in is chosen by whoever reads this setting.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("OutlookSettings.bin")]
        public string OutlookSettingsFileName
        {
            get { return (string)this["OutlookSettingsFileName"]; }
        }
    }
}
