/*
 * Converts a workbook to PDF through one Excel instance that the converter starts and Dispose
 * quits; each call opens the path CreateLocalCopyOfFile returns, exports it to the path
 * GeneratePdfFileName gives, and closes the workbook.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Converters
{
    /// <summary> Converts an Excel workbook to PDF through Excel </summary>
    public class ExcelConverter : IDisposable
    {
        Application app = new ApplicationClass();

        public string ConvertToPdf(string FileName)
        {
            string localFile = RalberelPDFFileHelpers.CreateLocalCopyOfFile(FileName);
            string outputFile = RalberelPDFFileHelpers.GeneratePdfFileName(FileName);

            Workbook workbook = app.Workbooks.Open(localFile);
            try
            {
                workbook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, outputFile);
            }
            finally
            {
                // Runs even when the export throws; false closes the workbook without saving any
                // changes.
                workbook.Close(false);
            }
            return outputFile;
        }

        public void Dispose()
        {
            app.Quit();
        }
    }
}
