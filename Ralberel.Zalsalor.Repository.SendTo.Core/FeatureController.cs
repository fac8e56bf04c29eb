/*
 * Decides whether an optional feature is switched on by reading a registry value named after the
 * feature and checking it against a hash token. Enabled asks GetFeature for the machine-wide value
 * first and for the per-user value only when that yields null. GetFeature reads through
 * GetRegKeyValue and turns blank strings into null with EnsureNotEmpty. A feature is on only when
 * the stored string equals the Base64 SHA-1 digest of its name followed by "Enabled".
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace Ralberel.Zalsalor.Repository.SendTo.Core
{
    public class FeatureController
    {
        private const string EnabledTxt = "Enabled";
        private const string DisabledTxt = "Disabled";
        private const string RegKey = @"Software\Ralberel\Zalsalor\Repository";
        private const string Reg64Key = @"Software\Wow6432Node\Ralberel\Zalsalor\Repository";

        public enum Features
        {
            JournalizeFieldsVisible,
            FocusException,
            SentEventDeActivated,
            MarkMails
        }

        private static string GetFeature(RegistryKey key, Features feature)
        {
            string result = EnsureNotEmpty(GetRegKeyValue<string>(key, feature.ToString()));
            return result;
        }

        public static bool Enabled(Features feature)
        {
            string regValue = string.Empty;
            // A missing or whitespace machine value counts as absent, so the user hive is
            // consulted; a machine value that is present but does not match never falls back to
            // the user hive.
            regValue = GetFeature(Registry.LocalMachine, feature) ?? GetFeature(Registry.CurrentUser, feature);
            if (!String.IsNullOrEmpty(regValue))
            {
                // For MarkMails the hashed text is "MarkMailsEnabled", encoded as UTF-32 (four
                // bytes per character) before hashing, so the registry must hold the Base64 form
                // of that digest, and the comparison is case-sensitive.
                var str = feature.ToString() + EnabledTxt;
                var sha1 = System.Security.Cryptography.SHA1.Create();
                var enc = System.Text.Encoding.UTF32;
                var bytes = enc.GetBytes(str);
                var hash = sha1.ComputeHash(bytes);
                var res = Convert.ToBase64String(hash);
                return 0 == String.Compare(res, regValue, false);
            }
            return false;
        }

        // If str is only whitespace---that is, there are no non-whitespace
        // characters in str---then null is returned.
        private static string EnsureNotEmpty(string str)
        {
            if (str != null && str.Trim().Length == 0)
            {
                str = null;
            }
            return str;
        }

        private static U GetRegKeyValue<U>(RegistryKey key, string name)
        {
            // The Wow6432Node path is tried before the plain one; the opened key is closed in
            // finally even when the cast to U throws.
            RegistryKey localKey = key.OpenSubKey(Reg64Key) ?? key.OpenSubKey(RegKey);
            if (null == localKey)
            {
                return default(U);
            }

            try
            {
                var value = (U)localKey.GetValue(name, null);
                return value;
            }
            finally
            {
                localKey.Close();
            }
        }
    }
}
