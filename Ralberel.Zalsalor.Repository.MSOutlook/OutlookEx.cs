/*
 * Extension methods on Outlook MailItem and NameSpace that read identifying data through MAPI
 * proptags and keep one stored timestamp. The mail helpers build a composite id and resolve SMTP
 * addresses. GetLastModified and SetLastModified share one Contacts-folder item, found by
 * ContactKey in LastName, whose BillingInformation holds the time as DTFormat text. Both methods
 * must use the same constants for a value to read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using System.Globalization;

namespace Ralberel.Zalsalor.Repository.MSOutlook {
	internal static class OutlookEx {
		const string ContactKey = "ÿ_Ralberel.Zalsalor";
		/// <summary>
		/// Four fractional-second digits, so a round trip through the contact keeps time to 100
		/// microseconds and drops finer ticks.
		/// </summary>
		const string DTFormat = "yyyy-MM-ddTHH:mm:ss.ffff";
		public const string PR_INTERNET_MESSAGE_ID = "http://schemas.microsoft.com/mapi/proptag/0x1035001E";
		public const string PR_MESSAGE_CLASS = "http://schemas.microsoft.com/mapi/proptag/0x001A001E";
		public const string PR_SEARCH_KEY = "http://schemas.microsoft.com/mapi/proptag/0x300B0102";
		public const string PR_CLIENT_SUBMIT_TIME = "http://schemas.microsoft.com/mapi/proptag/0x00390040";
		private const string USERPROPERTY_FEEDLASTMODIFIED = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/FeedLastModified";
		public const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
		public const string PR_MAIL_HEADER_TAG = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";
		public static string GetMailId(this MailItem mi) {
			var pa = mi.PropertyAccessor;
			var cst = (DateTime)pa.GetProperty(PR_CLIENT_SUBMIT_TIME);
			// The ticks are relabelled as UTC without conversion, and the "s" format drops
			// fractional seconds. The cast above throws if the item has no submit time.
			var cs = new DateTime(cst.Ticks, DateTimeKind.Utc);
			var ssk = pa.BinaryToString(pa.GetProperty(PR_SEARCH_KEY));
			var imid = mi.GetMessageId();
			// A null message id concatenates as nothing, which leaves the string ending in a
			// semicolon.
			return cs.ToString("s") + ";" + ssk + ";" + imid;
		}
		public static string GetMessageId(this MailItem mi) {
			return mi.PropertyAccessor.GetProperty(PR_INTERNET_MESSAGE_ID) as string;
		}
		public static IEnumerable<String> GetRecipients(this MailItem mi) {
			var rs = mi.Recipients.OfType<Recipient>();
			if (rs == null) return new string[] {};
			// The select is lazy, so each recipient's PropertyAccessor is read only while the
			// caller enumerates; a non-string result appears as null.
			return rs.Select(r => r.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS) as String);
		}
		public static string GetSenderSMTPAddress(this MailItem mail) {
			// Exchange senders need their address entry to reach an SMTP address; for any other
			// type, SenderEmailAddress is returned as is.
			if (mail.SenderEmailType == "EX") {
				var s = mail.Sender;
				if (s != null) {
					if (s.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry ||
						 s.AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry) {
						var ex = s.GetExchangeUser();
						return ex != null ? ex.PrimarySmtpAddress : string.Empty;
					}
					return s.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS) as string;
				}
				return string.Empty;
			}
			return mail.SenderEmailAddress;
		}

		public static DateTime GetLastModified(this NameSpace mapi) {
			var lm = new DateTime();
			try {
				var f = mapi.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
				var c = (ContactItem)f.Items.Find("[LastName]='" + ContactKey + "'");
				// Any failure is swallowed and leaves lm at default(DateTime), including no
				// matching contact (Find returns null) or text not in DTFormat. The text is taken
				// as UTC and returned with Kind Utc.
				lm = DateTime.ParseExact(c.BillingInformation, DTFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).ToUniversalTime();
			}
			catch (Exception) { }
			return lm;
		}

		public static void SetLastModified(this NameSpace mapi, DateTime dt) {
			try {
				var folder = mapi.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
				var contact = (ContactItem)folder.Items.Find("[LastName]='" + ContactKey + "'");
				if (contact == null) {
					contact = (ContactItem)folder.Items.Add(OlItemType.olContactItem);
					contact.LastName = ContactKey;
					contact.FileAs = "DO NOT DELETE/MÅ IKKE SLETTES";
				}
				// dt is written as given with no conversion, while GetLastModified reads it back
				// as UTC, so callers should pass UTC times.
				contact.BillingInformation = dt.ToString(DTFormat, CultureInfo.InvariantCulture);
				contact.Save();
			}
			catch (Exception) {
				throw;
			}
		}

		public static string GetCurrentUserAddress(this NameSpace mapi) {
			var s = mapi.CurrentUser.AddressEntry;
			if (s != null) {
				if (s.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry ||
					 s.AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry) {
					var ex = s.GetExchangeUser();
					// Returns null when no Exchange user resolves, but empty text when there is no
					// address entry at all.
					return ex != null ? ex.PrimarySmtpAddress : null;
				}
				return s.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS) as string;
			}
			return string.Empty;
		}
	}
}
