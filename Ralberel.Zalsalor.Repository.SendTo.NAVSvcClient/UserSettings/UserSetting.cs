/*
 * Reads and writes string values under one registry key in HKCU. Channel reads the NAV address,
 * SPN, NTLM flag and matter mask from here and writes them back when the company changes.
 */
using Microsoft.Win32;

namespace Ralberel.UserSettings
{
    /// <summary>
    /// The per-user settings of the Ralberel programs, as strings under
    /// HKEY_CURRENT_USER\Software\Ralberel\UserSettings.
    /// </summary>
    public static class UserSetting
    {
        public const string Key = @"Software\Ralberel\UserSettings";
        public const string NavBaseAddress = "NavBaseAddress";
        public const string NavSpn = "NavSpn";
        /// <summary>
        /// Channel treats any value other than "0", a missing one included, as allowing NTLM.
        /// </summary>
        public const string Ntlm = "NTLM";
        public const string MatterMask = "MatterMask";
        public static readonly string[] Names = { NavBaseAddress, NavSpn, Ntlm, MatterMask };

        /// <summary>Null when the value is not set.</summary>
        public static string Get(string name)
        {
            // OpenSubKey gives null when the key does not exist. The as cast gives null for a
            // missing value, or for one that is not a string, such as a DWORD.
            using (var key = Registry.CurrentUser.OpenSubKey(Key))
                return key == null ? null : key.GetValue(name) as string;
        }

        public static void Set(string name, string value)
        {
            // CreateSubKey opens the key for writing, creating it first if needed. A null value is
            // stored as an empty string, so Get then returns "" rather than null.
            using (var key = Registry.CurrentUser.CreateSubKey(Key))
                key.SetValue(name, value ?? string.Empty);
        }
    }
}
