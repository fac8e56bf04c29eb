/*
 * Turns a saved Outlook message file into an HTML file and returns the HTML path. It opens a temp
 * copy of the file through the Outlook Application COM object, which is created along with the
 * converter. The mailitem field holds the last opened message, and its COM object is released on
 * the next call or on disposal. Dispose also quits Outlook, while the finalizer only releases the
 * message.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Converters
{
    public class OutlookConverter : IDisposable
    {
        private Microsoft.Office.Interop.Outlook.Application app =
                   new Microsoft.Office.Interop.Outlook.ApplicationClass();
        private Microsoft.Office.Interop.Outlook.MailItem mailitem = null;
        public string ConvertToPdf(string FileName)
        {

            //open a sharedmail from the temporary folder where the actuall mailitem is stored
            string tempFileName = RalberelPDFFileHelpers.CreateLocalCopyOfFile(FileName);
            // The HTML file sits beside the temp copy, so a temp copy "mail.msg" gives "mail.html"
            // in the same folder.
            string tmpHtmlFileName = Path.ChangeExtension(tempFileName, ".html");
            string outputFile = RalberelPDFFileHelpers.GeneratePdfFileName(FileName);

            // The mail of an earlier call is released before the next one takes its place.
            if (mailitem != null) Marshal.FinalReleaseComObject(mailitem);
            mailitem = (MailItem)app.Session.OpenSharedItem(tempFileName);
            mailitem.SaveAs(tmpHtmlFileName, OlSaveAsType.olHTML);
            // The message is closed with olDiscard, so opening it never writes changes back to the
            // temp copy.
            mailitem.Close(OlInspectorClose.olDiscard);

            return tmpHtmlFileName;
        }

        ~OutlookConverter()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Outlook is quit only on an explicit Dispose; the finalizer path releases the
                // message alone.
                app.Quit();
                if (mailitem != null) Marshal.FinalReleaseComObject(mailitem);

            }
            else
            {
                if (mailitem != null) Marshal.FinalReleaseComObject(mailitem);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
