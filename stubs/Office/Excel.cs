// Stand-in for Microsoft.Office.Interop.Excel: opens a workbook file and exports it as PDF (see
// Pdf.cs); no Excel runs.
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFixedFormatType { xlTypePDF = 0, xlTypeXPS = 1 }

    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks
    {
        Workbook Open(string Filename);
    }

    public interface Workbook
    {
        string FullName { get; }
        void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null);
        void Close(object SaveChanges = null);
    }

    public class ApplicationClass : Application, Workbooks
    {
        public Workbooks Workbooks { get { return this; } }

        public Workbook Open(string Filename)
        {
            if (!File.Exists(Filename))
                throw new FileNotFoundException("Excel can't open the file", Filename);
            return new WorkbookClass { FullName = Filename };
        }

        public void Quit() { }

        class WorkbookClass : Workbook
        {
            public string FullName { get; set; }

            public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename)
            {
                // Type is ignored, so xlTypeXPS also calls Pdf.Export, whereas Excel writes an XPS
                // file.
                Pdf.Export(FullName, (string)Filename);
            }

            public void Close(object SaveChanges) { }
        }
    }
}
