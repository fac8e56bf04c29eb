/*
 * Builds a diagnostic report of the open mail item's MAPI properties and four named user
 * properties, and shows it in a message box when Shift is held. Mail reads each property through a
 * lambda handed to AddToReportIfNotBlank, so the read runs inside that method's try block and a
 * failure becomes a report line instead of ending the dump. The UserProperties overload looks a
 * field up by name and then defers to the same string overload. That overload formats every
 * non-empty value as one tab-separated line, and the lines are concatenated in call order.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Ralberel.Zalsalor.Repository.MSOutlook.Properties;

namespace Ralberel.Zalsalor.Repository.MSOutlook.Diagnostics {
	internal static class Dump {
		/// <summary>
		/// Each PT_ constant is a four-hex-digit MAPI property type. A proptag URL ends in the
		/// property ID followed by this type, so 0x0E080003 is ID 0E08 with type 0003, which
		/// matches PT_LONG.
		/// </summary>
		private const string PT_BOOLEAN = "000B"; // <dispid, pt_boolean>
		private const string PT_BINARY = "0102"; // <dispid, pt_binary>
		private const string PT_MV_BINARY = "1102"; // <dispid, pt_mv_binary>
		private const string PT_DOUBLE = "0005"; // <dispid, pt_double>
		private const string PT_LONG = "0003"; // <dispid, pt_long>
		private const string PT_OBJECT = "000D"; // <dispid, pt_object>
		private const string PT_STRING8 = "001E"; // <dispid, pt_string8>
		private const string PT_MV_STRING8 = "101E"; // <dispid, pt_mv_string8>
		private const string PT_SYSTIME = "0040"; // <dispid, pt_systime>
		private const string PT_UNICODE = "001F"; // <dispid, pt_unicode>
		private const string PT_MV_UNICODE = "101F"; // <dispid, pt_mv_unicode>

		/// <summary>
		/// Does nothing unless Shift is held at the moment of the call; the bitwise test is
		/// non-zero only when that modifier bit is set.
		/// </summary>
		internal static void Mail() {
			if ((Control.ModifierKeys & Keys.Shift) > 0) {
				// Requires an active inspector whose current item is a MailItem. Otherwise the
				// call or cast throws here, outside every per-property try block.
				var mi = (MailItem)((Inspector)Globals.ThisAddIn.Application.ActiveInspector()).CurrentItem;
				PropertyAccessor pa = mi.PropertyAccessor;

				var s = string.Empty;
				// Values are read lazily: each lambda runs inside AddToReportIfNotBlank, so a
				// property the item lacks yields a starred exception line and the remaining reads
				// still happen.
				s += AddToReportIfNotBlank("PR_MESSAGE_CLASS", () => pa.GetProperty(OutlookEx.PR_MESSAGE_CLASS));
				s += AddToReportIfNotBlank("PR_SUBJECT", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0037001E"));
				s += AddToReportIfNotBlank("PR_CLIENT_SUBMIT_TIME", () => pa.GetProperty(OutlookEx.PR_CLIENT_SUBMIT_TIME));
				// Binary properties come back as byte arrays, so BinaryToString turns them into
				// hex text first; it sits inside the lambda so its failures are caught too.
				s += AddToReportIfNotBlank("PR_SENT_REPRESENTING_SEARCH_KEY", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x003B0102")));
				s += AddToReportIfNotBlank("PR_SUBJECT_PREFIX PT_STRING8", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x003D001E"));
				s += AddToReportIfNotBlank("PR_RECEIVED_BY_ENTRYID", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x003F0102")));
				s += AddToReportIfNotBlank("PR_RECEIVED_BY_NAME", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0040001E"));
				s += AddToReportIfNotBlank("PR_SENT_REPRESENTING_ENTRYID", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x00410102")));
				s += AddToReportIfNotBlank("PR_SENT_REPRESENTING_NAME", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0042001E"));
				s += AddToReportIfNotBlank("PR_REPLY_RECIPIENT_NAMES", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0050001E"));
				s += AddToReportIfNotBlank("PR_RECEIVED_BY_SEARCH_KEY", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x00510102")));
				s += AddToReportIfNotBlank("PR_SENT_REPRESENTING_ADDRTYPE", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0064001E"));
				s += AddToReportIfNotBlank("PR_SENT_REPRESENTING_EMAIL_ADDRESS", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0065001E"));
				s += AddToReportIfNotBlank("PR_CONVERSATION_TOPIC", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0070001E"));
				s += AddToReportIfNotBlank("PR_CONVERSATION_INDEX", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x00710102")));
				s += AddToReportIfNotBlank("PR_RECEIVED_BY_ADDRTYPE", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0075001E"));
				s += AddToReportIfNotBlank("PR_RECEIVED_BY_EMAIL_ADDRESS", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0076001E"));
				s += AddToReportIfNotBlank("PR_TRANSPORT_MESSAGE_HEADERS", () => pa.GetProperty(OutlookEx.PR_MAIL_HEADER_TAG));
				s += AddToReportIfNotBlank("PR_SENDER_ENTRYID", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0C190102")));
				s += AddToReportIfNotBlank("PR_SENDER_NAME", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0C1A001E"));
				s += AddToReportIfNotBlank("PR_SENDER_SEARCH_KEY", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0C1D0102")));
				s += AddToReportIfNotBlank("PR_SENDER_ADDRTYPE", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0C1E001E"));
				s += AddToReportIfNotBlank("PR_SENDER_EMAIL_ADDRESS", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0C1F001E"));
				s += AddToReportIfNotBlank("PR_DISPLAY_BCC", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E02001E"));
				s += AddToReportIfNotBlank("PR_DISPLAY_CC", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E03001E"));
				s += AddToReportIfNotBlank("PR_DISPLAY_TO", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E04001E"));
				s += AddToReportIfNotBlank("PR_MESSAGE_DELIVERY_TIME", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E060040"));
				s += AddToReportIfNotBlank("PR_MESSAGE_FLAGS", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E070003"));
				s += AddToReportIfNotBlank("PR_MESSAGE_SIZE", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E080003"));
				s += AddToReportIfNotBlank("PR_PARENT_ENTRYID", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E090102")));
				s += AddToReportIfNotBlank("PR_HASATTACH", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E1B000B"));
				s += AddToReportIfNotBlank("PR_NORMALIZED_SUBJECT", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E1D001E"));
				s += AddToReportIfNotBlank("PR_RTF_IN_SYNC", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E1F000B"));
				s += AddToReportIfNotBlank("PR_PRIMARY_SEND_ACCT", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E28001E"));
				s += AddToReportIfNotBlank("PR_NEXT_SEND_ACCT", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E29001E"));
				s += AddToReportIfNotBlank("PR_ACCESS", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0FF40003"));
				s += AddToReportIfNotBlank("PR_ACCESS_LEVEL", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0FF70003"));
				s += AddToReportIfNotBlank("PR_MAPPING_SIGNATURE", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0FF80102")));
				s += AddToReportIfNotBlank("PR_RECORD_KEY", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0FF90102")));
				s += AddToReportIfNotBlank("PR_STORE_RECORD_KEY", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0FFA0102")));
				s += AddToReportIfNotBlank("PR_STORE_ENTRYID", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0FFB0102")));
				s += AddToReportIfNotBlank("PR_OBJECT_TYPE", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0FFE0003"));
				s += AddToReportIfNotBlank("PR_ENTRYID", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0FFF0102")));
				s += AddToReportIfNotBlank("PR_INTERNET_MESSAGE_ID", () => pa.GetProperty(OutlookEx.PR_INTERNET_MESSAGE_ID));
				s += AddToReportIfNotBlank("PR_CREATION_TIME", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x30070040"));
				s += AddToReportIfNotBlank("PR_LAST_MODIFICATION_TIME", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x30080040"));
				s += AddToReportIfNotBlank("PR_SEARCH_KEY", () => pa.BinaryToString(pa.GetProperty(OutlookEx.PR_SEARCH_KEY)));
				s += AddToReportIfNotBlank("PR_STORE_SUPPORT_MASK", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x340D0003"));
				s += AddToReportIfNotBlank("N/A", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x340F0003"));
				s += AddToReportIfNotBlank("PR_MDB_PROVIDER", () => pa.BinaryToString(pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x34140102")));
				s += AddToReportIfNotBlank("PR_INTERNET_CPID", () => pa.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x3FDE0003"));

				// Named user properties follow the MAPI tags; a name the item does not define is
				// left out rather than reported as an error.
				var up = mi.UserProperties;
				s += AddToReportIfNotBlank(up, Resources.ClientNo);
				s += AddToReportIfNotBlank(up, Resources.MatterNo);
				s += AddToReportIfNotBlank(up, Resources.ArchiveDate);
				s += AddToReportIfNotBlank(up, Resources.ArchivedBy);
				// If every read produced nothing, the report is an empty string and the dialog is
				// still shown.
				MessageBox.Show(s, Resources.DumpCaption);
			}
		}

		/// <summary>
		/// Looks a user property up by name and reports its Value under that same name. Find
		/// returns null for an unknown name, which produces no line. Value is read inside the
		/// lambda, so its exceptions are caught by the string overload.
		/// </summary>
		private static string AddToReportIfNotBlank(UserProperties ups, string fieldName) {
			var up = ups.Find(fieldName);
			if (up == null) return string.Empty;
			return AddToReportIfNotBlank(fieldName, () => up.Value);
		}

		/// <summary>
		/// Runs the getter and returns either empty text or one line of name, colon, tab, content
		/// and newline. A null value becomes empty and is dropped. An exception always yields
		/// non-empty starred text, so failures always appear in the report.
		/// </summary>
		private static string AddToReportIfNotBlank(string fieldName, Func<object> fieldValue) {
			string fieldContent;
			try {
				fieldContent = (fieldValue() ?? string.Empty).ToString();
			} catch (System.Runtime.InteropServices.COMException ex) {
				// COM failures keep the HRESULT in lowercase hex without padding; for example,
				// ErrorCode -1 prints as "(ffffffff)". This specific catch has to precede the
				// general one, which C# enforces.
				fieldContent = "* " + ex.GetType().Name + string.Format(" ({0:x}) ", ex.ErrorCode) + ex.Message;
			} catch (Exception ex) {
				fieldContent = "* " + ex.GetType().Name + " " + ex.Message;
			}
			// Only emptiness is tested, so whitespace-only content still produces a line.
			if (!string.IsNullOrEmpty(fieldContent)) {
				// Example: PR_MESSAGE_SIZE returning 1234 gives "PR_MESSAGE_SIZE:\t1234" followed
				// by Environment.NewLine.
				return fieldName + ":\t" + fieldContent + Environment.NewLine;
			}
			return string.Empty;
		}
    }
}
