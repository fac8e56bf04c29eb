/*
 * Keeps the per-account filing switches and a sent-events flag, and decides for each mail whether
 * filing applies. Load reads the whole object back from a binary file under the per-user
 * application data folder, and any failure gives an instance where every account is active. A mail
 * is checked by resolving its sending account's display name and comparing it with the stored list
 * of switched-off names. Save writes the current state back, so changes made through Accounts last
 * only after Save.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using SendTo = Ralberel.Zalsalor.Repository.SendTo.Core;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;

namespace Ralberel.Zalsalor.Repository.MSOutlook
{
    [Serializable]
    class OptionsModel
    {
        /// <summary>
        /// A mail whose BillingInformation equals this marker is never filed, whatever account it
        /// belongs to.
        /// </summary>
        private const string IeuansMagicString = "BST";

        /// <summary>
        /// Compared with Mileage, and only by IsActiveOnSend.
        /// </summary>
        private const string FinshellMagicString = "NAV";

        private const string PR_PRIMARY_SEND_ACCT = "http://schemas.microsoft.com/mapi/proptag/0x0E28001E";

        /// <summary>
        /// Keeps the run of characters after the last \x01, so "abc\x01Work" gives "Work". A value
        /// without \x01 is kept whole, and one ending in \x01 gives an empty name.
        /// </summary>
        private static readonly Regex m_nameMatcher = new Regex(@"[^\x01]+$", RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private static readonly string OutlookSettingsFilePath = Path.Combine(SendTo.Core.Models.AppData.Directory, Properties.Settings.Default.OutlookSettingsFileName);

        /// <summary>
        /// Display names of switched-off accounts. It starts empty, so every account counts as
        /// active until settings say otherwise.
        /// </summary>
        private string[] m_inhibited;

        private bool m_SentEventsDeactivated;

        private OptionsModel()
        {
            m_inhibited = new string[0];
        }

        public bool DisableSentEvents
        {
            get
            {
                return m_SentEventsDeactivated;
            }
            set
            {
                m_SentEventsDeactivated = value;
            }
        }

        public IEnumerable<KeyValuePair<bool, string>> Accounts
        {
            get
            {
                // Pairs each current account with true when it is active. Inhibited names of
                // accounts that no longer exist are not listed.
                return AccountNames.Select(a => new KeyValuePair<bool, string>(!m_inhibited.Contains(a), a));
            }

            set
            {
                // Replaces the whole list: [(true,"A"),(false,"B")] stores just ["B"].
                m_inhibited = value.Where(a => !a.Key).Select(a => a.Value).ToArray();
            }
        }

        private static IEnumerable<string> AccountNames
        {
            get
            {
                return Globals.ThisAddIn.Application.Session.Accounts.Cast<Microsoft.Office.Interop.Outlook.Account>().Select(a => a.DisplayName);
            }
        }

        public bool IsActive(Microsoft.Office.Interop.Outlook.MailItem mailItem)
        {
            if (mailItem.BillingInformation == IeuansMagicString)
            {
                return false;
            }

            string accountName = GetAccountName(mailItem);
            // Names are compared ignoring case, so "Work" also switches off "WORK".
            return !m_inhibited.Contains(accountName, StringComparer.CurrentCultureIgnoreCase);
        }

        public bool IsActiveOnSend(Microsoft.Office.Interop.Outlook.MailItem mailItem)
        {
            // Either marker skips the mail on send, before its account is looked at.
            if (mailItem.BillingInformation == IeuansMagicString || mailItem.Mileage == FinshellMagicString)
            {
                return false;
            }

            string accountName = GetAccountName(mailItem);
            return !m_inhibited.Contains(accountName, StringComparer.CurrentCultureIgnoreCase);
        }

        public static OptionsModel Load()
        {
            try
            {
                using (FileStream stream = File.OpenRead(OutlookSettingsFilePath))
                {
                    return (OptionsModel)new BinaryFormatter { Binder = new OptionsBinder() }.Deserialize(stream);
                }
            }
            catch
            {
                // A missing, unreadable or unexpected file (including one the binder rejects)
                // yields defaults rather than an error.
                return new OptionsModel();
            }
        }

        public OptionsModel Save()
        {
            using (FileStream stream = File.OpenWrite(OutlookSettingsFilePath))
            {
                new BinaryFormatter().Serialize(stream, this);
            }

            return this;
        }

        private static string GetAccountName(Microsoft.Office.Interop.Outlook.MailItem mailItem)
        {
            // The property value is only used when it is a non-empty string. Otherwise the
            // session's first account is assumed, and First throws if the session has no accounts.
            string result = (mailItem.PropertyAccessor.GetProperty(PR_PRIMARY_SEND_ACCT)) as string;
            result = !string.IsNullOrEmpty(result)
                ? m_nameMatcher.Match(result).Value
                : AccountNames.First();
            return result;
        }

        private sealed class OptionsBinder : SerializationBinder
        {
            /// <summary>
            /// Only the two types the object graph holds are accepted. Any other type name throws,
            /// which makes Load fall back to defaults.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(OptionsModel).FullName)
                {
                    return typeof(OptionsModel);
                }

                if (typeName == typeof(string[]).FullName)
                {
                    return typeof(string[]);
                }

                throw new SerializationException("Unexpected type in settings file: " + typeName);
            }
        }
    }
}
