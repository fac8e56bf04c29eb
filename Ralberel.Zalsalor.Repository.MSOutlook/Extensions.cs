using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Ralberel.Zalsalor.Repository.MSOutlook.Extensions
{
    internal static class OutlookExtensions
    {
        public static IEnumerable<Attachment> ToEnumerable(this AttachmentSelection selection)
        {
            return selection.Cast<Attachment>();
        }

        /// <summary>
        /// Drops the user properties, the archive marks among them, that a forwarded or answered
        /// mail carries over from the mail it was made from.
        /// </summary>
        public static void ClearCustomProperties(this MailItem mailItem)
        {
            var properties = mailItem.UserProperties;
            while (properties.Count > 0)
                properties.Remove(1);
        }
    }
}
