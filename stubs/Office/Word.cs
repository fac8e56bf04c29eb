// Stand-in for Microsoft.Office.Interop.Word: opens a document file and saves it as PDF (see Pdf.cs)
// or as a copy; no Word runs. COM interfaces, so callers may leave out the ref arguments.
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatPDF = 17 }

    [ComImport, Guid("00020970-0000-0000-C000-000000000046")]
    public interface Application
    {
        Documents Documents { get; }
        void Quit([Optional] ref object SaveChanges);
    }

    [ComImport, Guid("0002096C-0000-0000-C000-000000000046")]
    public interface Documents
    {
        Document Open(ref object FileName, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly);
    }

    [ComImport, Guid("0002096B-0000-0000-C000-000000000046")]
    public interface Document
    {
        string FullName { get; }
        void SaveAs(ref object FileName, [Optional] ref object FileFormat);
        void Close([Optional] ref object SaveChanges);
    }

    public class ApplicationClass : Application, Documents
    {
        public Documents Documents { get { return this; } }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly)
        {
            if (!File.Exists((string)FileName))
                throw new COMException("Word can't open the file " + FileName);
            return new DocumentClass { FullName = (string)FileName };
        }

        public void Quit(ref object SaveChanges) { }

        class DocumentClass : Document
        {
            public string FullName { get; set; }

            public void SaveAs(ref object FileName, ref object FileFormat)
            {
                if (FileFormat is WdSaveFormat && (WdSaveFormat)FileFormat == WdSaveFormat.wdFormatPDF)
                    Pdf.Export(FullName, (string)FileName);
                else
                    File.Copy(FullName, (string)FileName, true);
            }

            public void Close(ref object SaveChanges) { }
        }
    }
}
