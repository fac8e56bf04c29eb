// Example of Ralberel.Zalsalor.WordAutomation, used as NAV or a script uses it, against the Word
// stand-in: a template with two merge fields and a data file, each command once, its Success and
// value, then what was printed.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ApplicationClass = Microsoft.Office.Interop.Word.ApplicationClass;
using WdSaveFormat = Microsoft.Office.Interop.Word.WdSaveFormat;
using Ralberel.Zalsalor.WordAutomation;

static class Program
{
    /// <summary>
    /// Every file of the run goes in this one temp folder; Main creates it before the first Write,
    /// and Write overwrites a file of the same name.
    /// </summary>
    static readonly string m_dir = Path.Combine(Path.GetTempPath(), "WordAutomationExample");

    static string Write(string name, string text)
    {
        var path = Path.Combine(m_dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>
    /// Each call writes a fresh GUID-named copy; the data's header row, split by ";", names the
    /// template's two MERGEFIELDs, and its one record fills them.
    /// </summary>
    static string Template() { return Write(Guid.NewGuid() + ".txt", "Dear { MERGEFIELD Name },\r\nyour matter { MERGEFIELD MatterNo } is filed.\r\n"); }
    static string Data() { return Write(Guid.NewGuid() + ".csv", "Name;MatterNo\r\nHansen Byg ApS;1000-001\r\n"); }

    static void Show(string job, AutomationResult result)
    {
        var value = result.Value;
        var doc = value as DocInfo;
        var names = value as StringEnumerator;
        // Shows a DocInfo as full name and ID, a StringEnumerator as its names joined, any other
        // Value as it is, and ErrorMessage when Value is null.
        Console.WriteLine("{0,-32} {1,-5} {2}", job, result.Success,
            doc != null ? doc.FullName + " (" + doc.ID + ")" : names != null ? string.Join(", ", names) : value ?? result.ErrorMessage);
    }

    /// <summary> Plays the user, who closes the document's window in Word once it shows. </summary>
    static void CloseWindowWhenShown(string caption)
    {
        // Polls OpenForms every 200 ms from a background thread, which cannot keep the process
        // alive if the window never shows.
        new Thread(() =>
        {
            Form window = null;
            while (window == null)
            {
                Thread.Sleep(200);
                window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == caption);
            }
            // Close is marshalled with Invoke onto the thread that owns the window.
            window.Invoke(new Action(window.Close));
        }) { IsBackground = true }.Start();
    }

    [STAThread]
    static void Main()
    {
        Directory.CreateDirectory(m_dir);
        var image = Path.Combine(m_dir, "letterhead.png");
        // A blank bitmap serves as the image for the letterhead, print, PDF and background
        // commands.
        using (var bitmap = new Bitmap(210, 297))
            bitmap.Save(image);

        using (var word = new WordApplication())
        {
            word.DocumentBeforeClose += d => Console.WriteLine("  closed {0}", d.FullName);

            Show("EditMergeTemplate", word.EditMergeTemplate(Guid.NewGuid().ToString(), Data(), "New template", 0));
            Show("MergeAndEditDocument", word.MergeAndEditDocument(Guid.NewGuid().ToString(), Template(), Data(), "Letter to Hansen", "10000", "1000-001", 0));
            Show("MergeAndEditTemporaryDocument", word.MergeAndEditTemporaryDocument(Guid.NewGuid().ToString(), Template(), Data(), "Temporary letter", 0));
            // Letter.rtf is created empty and passed to SaveMergedDocument, EditDocument and
            // AddBGImages, in that order.
            var letter = Write("Letter.rtf", "");
            Show("SaveMergedDocument", word.SaveMergedDocument(letter, Template(), Data(), null, image, 0));
            Show("EditDocument", word.EditDocument(Guid.NewGuid().ToString(), letter, false, null, "Letter"));
            Show("EditTemporaryDocument", word.EditTemporaryDocument(Guid.NewGuid().ToString(), Write("Note.txt", "A note"), true, null, "Note"));
            Show("EditDocumentWorkflow", word.EditDocumentWorkflow(Guid.NewGuid().ToString(), Template(), false, Data(), "Workflow"));
            // Started just before AwaitEditDocument, so the watcher is already polling when a
            // window captioned "Awaited letter" shows.
            CloseWindowWhenShown("Awaited letter");
            Show("AwaitEditDocument", word.AwaitEditDocument(Template(), null, "Awaited letter"));
            var mergeDocument = Path.Combine(m_dir, "MergeDocument.rtf");
            // SaveDocument is given MergeDocument.rtf; GetMergeFields, EnsureMerged and
            // RemoveMerge then work on the same path, so they must stay after it.
            Show("SaveDocument", word.SaveDocument(mergeDocument, Template(), Data(), null, null, 0));
            Show("PdfExportMergedDocument", word.PdfExportMergedDocument(Path.Combine(m_dir, "Letter.pdf"), Template(), Data(), null, null));
            Show("PrintMergedDocument", word.PrintMergedDocument(Template(), Data(), image, null, "Reception", 1, 2, 2, null, 0));
            var files = new StringCollection();
            files.Add(Template());
            files.Add(Write(Guid.NewGuid() + ".txt", "Appendix"));
            Show("MuxDocuments", word.MuxDocuments(files, "Letter with appendix"));
            Show("PdfExportImage", word.PdfExportImage(Path.Combine(m_dir, "Image.pdf"), image));
            Show("AddBGImages", word.AddBGImages(letter, image, image, 0));
            Show("GetMergeFields", word.GetMergeFields(mergeDocument));
            Show("EnsureMerged", word.EnsureMerged(mergeDocument, 0));
            // The save format goes in as the int value of WdSaveFormat.
            Show("RemoveMerge", word.RemoveMerge(mergeDocument, (int)WdSaveFormat.wdFormatText));
            Show("CleanUp", word.CleanUp());
        }

        // "10000" and "1000-001" are the values MergeAndEditDocument was given above; both matter
        // folders exist before GetAllFiles reads the tree.
        Directory.CreateDirectory(Path.Combine(m_dir, "10000", "1000-001"));
        Directory.CreateDirectory(Path.Combine(m_dir, "10000", "1000-002"));
        var folders = new FolderInformations().GetAllFiles(Path.Combine(m_dir, "10000"), true);
        // A folder without a Group prints "-".
        while (folders.MoveNext())
            Console.WriteLine("Folder {0}, group {1}", folders.Current.FullName, folders.Current.Group == null ? "-" : folders.Current.Group.Name);
        // In this input the pattern fits "1000-001" at index 8 and "1000-002" at index 21, the
        // named group "no" holding the four digits before the dash.
        var regular = new Regular { Pattern = @"(?<no>\d{4})-(\d{3})", Input = "Matters 1000-001 and 1000-002" };
        for (var match = regular.Match(0); match.Success; match = match.NextMatch())
            Console.WriteLine("Match {0} at {1}", match.Value, match.Index);

        // Lists each file in ApplicationClass.PrintFolder with its text, after the WordApplication
        // has been disposed.
        foreach (var print in Directory.GetFiles(ApplicationClass.PrintFolder))
            Console.WriteLine("Printed {0}:{1}{2}", Path.GetFileName(print), Environment.NewLine, File.ReadAllText(print));
    }
}
