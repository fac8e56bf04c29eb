using System;
using Microsoft.Office.Interop.Word;
using Application = Microsoft.Office.Interop.Word.Application;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Converters
{
    /// <summary> Converts a Word document (or an RTF, text or HTML file) to PDF through Word </summary>
    public class WordConverter : IDisposable
    {
        Application app = new ApplicationClass();

        /// <param name="localFile">true when FileName is already a local temporary file (a converted mail)</param>
        public string ConvertToPdf(string FileName, bool localFile)
        {
            object source = localFile ? FileName : RalberelPDFFileHelpers.CreateLocalCopyOfFile(FileName);
            object outputFile = RalberelPDFFileHelpers.GeneratePdfFileName(FileName);
            object format = WdSaveFormat.wdFormatPDF;
            object readOnly = true;

            Document document = app.Documents.Open(ref source, ReadOnly: ref readOnly);
            try
            {
                document.SaveAs(ref outputFile, ref format);
            }
            finally
            {
                document.Close();
            }
            return (string)outputFile;
        }

        public void Dispose()
        {
            app.Quit();
        }
    }
}
