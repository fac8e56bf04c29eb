// Stand-in for Microsoft.Office.Interop.Outlook: opens a saved mail (.msg) and saves it as a copy or
// as HTML; no Outlook runs, so a mail's subject is its file name and its body is empty.
using System.IO;
using System.Net;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlSaveAsType { olMSG = 3, olHTML = 5 }
    public enum OlInspectorClose { olSave = 0, olDiscard = 1 }

    public partial interface Application
    {
        NameSpace Session { get; }
        void Quit();
    }

    public partial interface NameSpace
    {
        object OpenSharedItem(string Path);
    }

    public interface MailItem
    {
        string Subject { get; set; }
        string Body { get; set; }
        void SaveAs(string Path, object Type = null);
        void Close(OlInspectorClose SaveMode);
    }

    public partial class ApplicationClass : Application, NameSpace
    {
        public NameSpace Session { get { return this; } }

        public object OpenSharedItem(string Path)
        {
            if (!File.Exists(Path))
                throw new FileNotFoundException("Outlook can't open the item", Path);
            return new MailItemClass { FileName = Path, Subject = System.IO.Path.GetFileNameWithoutExtension(Path), Body = "" };
        }

        public void Quit() { }

        class MailItemClass : MailItem
        {
            public string FileName;
            public string Subject { get; set; }
            public string Body { get; set; }

            public void SaveAs(string Path, object Type)
            {
                if (Type is OlSaveAsType && (OlSaveAsType)Type == OlSaveAsType.olHTML)
                    File.WriteAllText(Path, "<html><body><h1>" + WebUtility.HtmlEncode(Subject) + "</h1><pre>" + WebUtility.HtmlEncode(Body) + "</pre></body></html>");
                else
                    File.Copy(FileName, Path, true);
            }

            public void Close(OlInspectorClose SaveMode) { }
        }
    }
}
