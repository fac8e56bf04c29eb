using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.PowerPoint;
using Application = Microsoft.Office.Interop.PowerPoint.Application;
using Microsoft.Office.Core;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Converters
{
    public class PowerPointConverter : IDisposable
    {
        Application app = new ApplicationClass();
        private Microsoft.Office.Interop.PowerPoint.Presentation document;

        /// <summary> Converts a PowerPity presentation file to PDF
        /// 
        /// Found an idea here: 
        ///    http://social.msdn.microsoft.com/Forums/en-US/d9ef3bc7-b16f-4bbc-aa07-ce7e3b729ce4/problem-while-exporting-a-powerpoint-document-to-pdf-with-c?forum=oxmlpowerpoint
        ///    
        /// and didn't find an answer here
        ///    http://msdn.microsoft.com/en-us/library/ff763598.aspx#Y0
        /// Using the code as a blueprint, but where it doesn't 
        /// use the "destroy" process to get rid of the interop.
        /// Instead we dispose of the object
        /// </summary>
        public string ConvertToPdf(string FileName)
        {
            string localFile = RalberelPDFFileHelpers.CreateLocalCopyOfFile(FileName);
            string outputFile = RalberelPDFFileHelpers.GeneratePdfFileName(FileName);

            document = app.Presentations.Open
                (
                localFile,
                MsoTriState.msoTrue,
                MsoTriState.msoFalse,
                MsoTriState.msoFalse
                );

            document.ExportAsFixedFormat(outputFile,
                                         PpFixedFormatType.ppFixedFormatTypePDF,
                                         PpFixedFormatIntent.ppFixedFormatIntentScreen,
                                         MsoTriState.msoFalse,
                                         PpPrintHandoutOrder.ppPrintHandoutVerticalFirst,
                                         PpPrintOutputType.ppPrintOutputSlides,
                                         MsoTriState.msoFalse, null,
                                         PpPrintRangeType.ppPrintAll,
                                         "",
                                         false, true, true, true, false,
                                         Missing.Value);

            document.Close();
            return outputFile;
        }

        ~PowerPointConverter()
        {
            // Do not re-create Dispose clean-up code here. Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                app.Quit();
                if (document != null)
                    Marshal.FinalReleaseComObject(document);
            }
            else 
                if (document != null)
                    Marshal.FinalReleaseComObject(document);
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
