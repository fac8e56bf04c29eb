/*
 * Tests WordApplication one job at a time: merge, edit, save, print, PDF export, joining files and
 * cleanup, plus the FolderInformations and Regular helpers. Each call goes through Ui.Sta and
 * returns an AutomationResult, whose Value is a DocInfo or a string depending on the call.
 * Outcomes are checked in three places: in the RTF or text files written, in windows looked up by
 * title through Ui.Window and Ui.Text, and in files that disposing WordApplication deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Word;
using Ralberel.Zalsalor.WordAutomation;
using Xunit;

namespace WordAutomation.Tests
{
    /// <summary> One test a job, through WordApplication as NAV or a script calls it, against the Word stand-in. </summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder.
        /// </summary>
        private readonly string m_dir = Ui.TempFolder();

        /// <summary>
        /// Fails with the result's ErrorMessage when Success is false, then casts Value; Value does
        /// the same for string results.
        /// </summary>
        private static DocInfo Doc(AutomationResult result)
        {
            Assert.True(result.Success, result.ErrorMessage);
            return (DocInfo)result.Value;
        }

        private static string Value(AutomationResult result)
        {
            Assert.True(result.Success, result.ErrorMessage);
            return (string)result.Value;
        }

        /// <summary>
        /// Reading the bytes as code page 1252 text lets the PDF's literal strings, written as
        /// (text), be searched as plain strings.
        /// </summary>
        private static string Pdf(string file)
        {
            return Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(file));
        }

        [Fact]
        public void NewMergeTemplateIsSavedOpenAndDeletedOnDispose()
        {
            // The saved RTF names the data file in its mmdatasource group. Disposing
            // WordApplication deletes both that RTF and the data file.
            var data = Ui.Data(m_dir);
            var id = Guid.NewGuid().ToString();
            DocInfo doc;
            using (var word = new WordApplication())
            {
                doc = Doc(Ui.Sta(() => word.EditMergeTemplate(id, data, "New template", 0)));
                Assert.Equal(id, doc.ID);
                Assert.Contains(@"\mmmaintypeletters{\*\mmdatasource " + data + "}", File.ReadAllText(doc.FullName));
                Ui.Window(Path.GetFileName(doc.FullName) + " - Word");
            }
            Assert.False(File.Exists(doc.FullName));
            Assert.False(File.Exists(data));
        }

        [Fact]
        public void MergeAndEditShowsTheMergedDocumentAndClosesTheMainDocument()
        {
            using (var word = new WordApplication())
            {
                // The merge must close the main document exactly once. The merged document stays
                // open and unsaved under the given title, carrying the client and matter ids.
                var closed = 0;
                word.DocumentBeforeClose += d => closed++;
                var doc = Doc(Ui.Sta(() => word.MergeAndEditDocument(Guid.NewGuid().ToString(), Ui.Template(m_dir), Ui.Data(m_dir), "Letter to Hansen", "10000", "1000-001", 0)));
                Assert.Equal("10000", doc.ClientId);
                Assert.Equal("1000-001", doc.MatterId);
                Assert.False(doc.Saved);
                Assert.Equal(1, closed);
                Assert.StartsWith("Dear Hansen Byg ApS,\nyour matter 1000-001 is filed.", Ui.Text(Ui.Window("Letter to Hansen")).Replace("\r", ""));

                // The temporary variant's merged text is checked by reading the file at its
                // FullName.
                var temporary = Doc(Ui.Sta(() => word.MergeAndEditTemporaryDocument(Guid.NewGuid().ToString(), Ui.Template(m_dir), Ui.Data(m_dir), "Temporary letter", 0)));
                Assert.Contains("Dear Hansen Byg ApS", File.ReadAllText(temporary.FullName));

                // With no data file the template itself is opened.
                var template = Ui.Template(m_dir);
                // A null data file, client and matter are accepted, and FullName is the template
                // path unchanged.
                Assert.Equal(template, Doc(Ui.Sta(() => word.MergeAndEditDocument(Guid.NewGuid().ToString(), template, null, "Template", null, null, 0))).FullName);
                Assert.Contains("{ MERGEFIELD Name }", Ui.Text(Ui.Window("Template")));
            }
        }

        [Fact]
        public void EditsAFile()
        {
            var file = Ui.Write(m_dir, "Note.txt", "A note");
            var id = Guid.NewGuid().ToString();
            using (var word = new WordApplication())
            {
                // An opened, unchanged file reports Saved as true, and its window shows the file's
                // text.
                var doc = Doc(Ui.Sta(() => word.EditDocument(id, file, false, null, "Note")));
                Assert.Equal(file, doc.FullName);
                Assert.Equal(id, doc.ID);
                Assert.True(doc.Saved);
                Assert.Equal("A note", Ui.Text(Ui.Window("Note")));

                var template = Ui.Template(m_dir);
                // Even with a data file, the workflow variant returns the template's own path and
                // opens a window titled Workflow.
                var workflow = Doc(Ui.Sta(() => word.EditDocumentWorkflow(Guid.NewGuid().ToString(), template, false, Ui.Data(m_dir), "Workflow")));
                Assert.Equal(template, workflow.FullName);
                Ui.Window("Workflow");
            }
        }

        [Fact]
        public void RemovesTheMergeDataSourceInPlaceAsItsOwnSave()
        {
            var file = Ui.Write(m_dir, "Main.rtf", @"{\rtf1{\*\mailmerge\mmmaintypeletters{\*\mmdatasource " + Ui.Data(m_dir) + @"}}Dear {\field{\*\fldinst { MERGEFIELD Name }}}}");
            using (var word = new WordApplication())
            {
                var saved = 0;
                // The in-place write must not raise DocumentSaved, yet the file afterwards has no
                // mailmerge group.
                word.DocumentSaved += d => saved++;
                Assert.Equal(file, Doc(Ui.Sta(() => word.RemoveDocumentMergeDataSource(file, false))).FullName);
                Assert.Equal(0, saved);
            }
            Assert.DoesNotContain("mailmerge", File.ReadAllText(file));
        }

        [Fact]
        public void SavesMergedDocumentsToFiles()
        {
            var merged = Path.Combine(m_dir, "Merged.rtf");
            var saved = Path.Combine(m_dir, "Saved.rtf");
            var pdf = Path.Combine(m_dir, "Merged.pdf");
            using (var word = new WordApplication())
            {
                // One template and one data file give three outputs: the merged text, the main
                // document as saved, and a PDF.
                Assert.True(Ui.Sta(() => word.SaveMergedDocument(merged, Ui.Template(m_dir), Ui.Data(m_dir), null, null, 0)).Success);
                Assert.True(Ui.Sta(() => word.SaveDocument(saved, Ui.Template(m_dir), Ui.Data(m_dir), null, null, 0)).Success);
                Assert.True(Ui.Sta(() => word.PdfExportMergedDocument(pdf, Ui.Template(m_dir), Ui.Data(m_dir), null, null)).Success);
            }
            Assert.Contains(@"Dear Hansen Byg ApS,\par", File.ReadAllText(merged));
            Assert.DoesNotContain("MERGEFIELD", File.ReadAllText(merged));
            // SaveDocument keeps the fields and the data source.
            Assert.Contains(@"{\field{\*\fldinst  MERGEFIELD Name }", File.ReadAllText(saved));
            Assert.Contains(@"\mmdatasource", File.ReadAllText(saved));
            // The merged line must appear as a PDF string literal followed by the ' operator,
            // which shows text on a new line.
            Assert.Contains("(Dear Hansen Byg ApS,) '", Pdf(pdf));
        }

        [Fact]
        public void PrintsOnTheChosenPrinterAndPutsTheDefaultPrinterBack()
        {
            // The default printer is kept in .default-printer under the user's profile. It is set
            // to Office here and must read Office again after printing on Reception.
            var defaultPrinter = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".default-printer");
            File.WriteAllText(defaultPrinter, "Office\n");
            Directory.CreateDirectory(ApplicationClass.PrintFolder);
            // Listing PrintFolder first lets Except and Single pick out the one job file this
            // print adds.
            var before = Directory.GetFiles(ApplicationClass.PrintFolder);
            var copy = Path.Combine(m_dir, "Copy.rtf");
            using (var word = new WordApplication())
            {
                // The job file must show printer Reception, first page tray 3, other pages tray 4,
                // 2 copies, Paper.png in the footer, and a copy written to Copy.rtf.
                var result = Ui.Sta(() => word.PrintMergedDocument(Ui.Template(m_dir), Ui.Data(m_dir), null, Ui.Image(m_dir, "Paper.png"), "Reception", 3, 4, 2, copy, 0));
                Assert.True(result.Success, result.ErrorMessage);
            }
            var printed = File.ReadAllText(Directory.GetFiles(ApplicationClass.PrintFolder).Except(before).Single());
            Assert.StartsWith("Printer: Reception\nFirst page tray: 3\nOther pages tray: 4\nCopies: 2\n\nDear Hansen Byg ApS,", printed.Replace("\r", ""));
            Assert.Contains("Footer: [picture Paper.png 595x842]", printed);
            Assert.Equal("Office", File.ReadAllText(defaultPrinter).Trim());
            Assert.Contains("Dear Hansen Byg ApS", File.ReadAllText(copy));
        }

        [Fact]
        public void MuxJoinsTheFilesInOrderAndDeletesThemOnDispose()
        {
            // The joined document takes the first file's path, and its text is the three parts in
            // order, one per line. Disposing deletes all three files.
            var files = new StringCollection();
            files.Add(Ui.Write(m_dir, "One.txt", "Part one"));
            files.Add(Ui.Write(m_dir, "Two.txt", "Part two"));
            files.Add(Ui.Write(m_dir, "Three.txt", "Part three"));
            using (var word = new WordApplication())
            {
                Assert.Equal(files.First(), Doc(Ui.Sta(() => word.MuxDocuments(files, "Joined"))).FullName);
                Assert.Equal("Part one\nPart two\nPart three", Ui.Text(Ui.Window("Joined")).Replace("\r", ""));
            }
            Assert.False(files.Any(File.Exists));
        }

        [Fact]
        public void ExportsAnImageToPdfInTheFirstPageFooter()
        {
            var pdf = Path.Combine(m_dir, "Image.pdf");
            // The call's Value is the path of the PDF it wrote, with the image in the first page's
            // footer.
            using (var word = new WordApplication())
                Assert.Equal(pdf, Value(Ui.Sta(() => word.PdfExportImage(pdf, Ui.Image(m_dir, "Scan.png")))));
            Assert.Contains("(Footer \\(first page\\): [picture Scan.png 595x842]) '", Pdf(pdf));
        }

        [Fact]
        public void AddsBackgroundImagesToACopy()
        {
            var file = Ui.Write(m_dir, "Letter.txt", "Text");
            string copy;
            using (var word = new WordApplication())
                copy = Value(Ui.Sta(() => word.AddBGImages(file, Ui.Image(m_dir, "First.png"), Ui.Image(m_dir, "Next.png"), 0)));
            var rtf = File.ReadAllText(copy);
            // AddBGImages works on a copy and returns its path. The copy gets titlepg, so the
            // first page has its own footer: First.png goes there, Next.png goes in the others,
            // and the source file keeps its text.
            Assert.Contains(@"\titlepg", rtf);
            Assert.Contains(@"{\footer {\field{\*\fldinst INCLUDEPICTURE """ + Path.Combine(m_dir, "Next.png"), rtf);
            Assert.Contains(@"{\footerf {\field{\*\fldinst INCLUDEPICTURE """ + Path.Combine(m_dir, "First.png"), rtf);
            Assert.Equal("Text", File.ReadAllText(file));
        }

        [Fact]
        public void FindsMergesAndRemovesMergeFields()
        {
            var data = Ui.Data(m_dir);
            // As Word writes it: each field's code in a group of its own.
            var file = Ui.Write(m_dir, "Main.rtf", @"{\rtf1\ansi{\*\mailmerge\mmmaintypeletters{\*\mmdatasource " + data + @"}}"
                + @"{\header Client {\field{\*\fldinst { MERGEFIELD ""Client Name"" }}}}Dear {\field{\*\fldinst { MERGEFIELD Name }}},\par"
                + @"{\field{\*\fldinst { MERGEFIELD Missing }}}\par matter {\field{\*\fldinst { MERGEFIELD MatterNo }}} of {\field{\*\fldinst { MERGEFIELD Name }}}\par}");
            // The data file is written after Main.rtf names it; "Client Name", with a space, is a
            // column like the others.
            File.WriteAllText(data, "Name;MatterNo;Client Name\r\nHansen;1000-001;Hansen Byg\r\n");
            using (var word = new WordApplication())
            {
                // In the test document, Name, Missing and MatterNo are listed once each in order
                // of first use; the header's Client Name and the repeated Name are not listed.
                var names = (StringEnumerator)Ui.Sta(() => word.GetMergeFields(file)).Value;
                Assert.Equal(new[] { "Name", "Missing", "MatterNo" }, names.ToArray());

                // EnsureMerged saves in the given format, here text. Missing has no column and
                // comes out empty, which leaves a blank line.
                var merged = File.ReadAllText(Value(Ui.Sta(() => word.EnsureMerged(file, (int)WdSaveFormat.wdFormatText))));
                Assert.Equal("Dear Hansen,\n\nmatter 1000-001 of Hansen\n", merged.Replace("\r", ""));

                // Every story: the header's field too; the line that held only an empty field goes.
                var removed = File.ReadAllText(Value(Ui.Sta(() => word.RemoveMerge(file, (int)WdSaveFormat.wdFormatRTF))));
                // RemoveMerge writes RTF with each field replaced by its value.
                Assert.Contains(@"{\header Client Hansen Byg}", removed);
                Assert.Contains(@"Dear Hansen,\par" + "\r\n" + @"matter 1000-001 of Hansen\par", removed);
                Assert.DoesNotContain("mailmerge", removed);
            }
        }

        [Fact]
        public void CleanUpQuitsWordAndTheNextCommandStartsIt()
        {
            // After CleanUp the Before window must close within Ui.WaitUntil. The same
            // WordApplication must still open a window for the next EditDocument and then release
            // Word successfully.
            using (var word = new WordApplication())
            {
                Doc(Ui.Sta(() => word.EditDocument(Guid.NewGuid().ToString(), Ui.Write(m_dir, "A.txt", "A"), true, null, "Before")));
                Ui.Window("Before");
                Assert.True(word.CleanUp().Success);
                Ui.WaitUntil(() => !Ui.IsOpen("Before"), "the window stays open");
                Doc(Ui.Sta(() => word.EditDocument(Guid.NewGuid().ToString(), Ui.Write(m_dir, "B.txt", "B"), true, null, "After")));
                Ui.Window("After");
                Assert.True(word.ReleaseWord().Success);
            }
        }

        [Fact]
        public void FolderInformationsListGroupAndDelete()
        {
            // GetAllFiles with the recursive flag must return five entries for the three folders
            // made here.
            Directory.CreateDirectory(Path.Combine(m_dir, "a", "x"));
            Directory.CreateDirectory(Path.Combine(m_dir, "a", "y"));
            Directory.CreateDirectory(Path.Combine(m_dir, "b"));
            var folders = new FolderInformations();
            // A path that does not exist gives null rather than an entry, and the test folder
            // itself has no group.
            Assert.Null(folders.GetSingleFile(Path.Combine(m_dir, "none")));
            Assert.Null(folders.GetSingleFile(m_dir).Group);

            var all = folders.GetAllFiles(m_dir, true).ToDictionary(f => f.FullName.Substring(m_dir.Length).TrimStart('/'), f => f.Group == null ? null : f.Group.Name);
            Assert.Equal(5, all.Count);
            // Siblings are grouped under the first of them.
            var first = all.Keys.First(k => k == "a" || k == "b");
            // Which of a and b is listed first is not fixed, so the test finds it and expects the
            // other grouped under it. Inside a, the last of x and y must name the first, by bare
            // folder name, as its group.
            Assert.Null(all[first]);
            Assert.Equal(first, all[first == "a" ? "b" : "a"]);
            var firstSub = all.Keys.First(k => k.StartsWith("a/"));
            Assert.Null(all[firstSub]);
            Assert.Equal(Path.GetFileName(firstSub), all.Keys.Where(k => k.StartsWith("a/")).Select(k => all[k]).Last());
            // A drive's root has no parent.
            Assert.Null(folders.GetAllFiles(Path.GetPathRoot(m_dir), false).Single().Group);

            var file = Ui.Write(m_dir, "Old.txt", "");
            // The first delete succeeds. A second delete of the same path reports failure with the
            // path in ErrorMessage instead of throwing.
            Assert.True(folders.DeleteFile(file).Success);
            var missing = folders.DeleteFile(file);
            Assert.False(missing.Success);
            Assert.Contains(file, missing.ErrorMessage);
        }

        [Fact]
        public void RegularMatchesGroupsAndCaptures()
        {
            // ExplicitCapture stops the unnamed (\d) from capturing, so Groups holds only the
            // whole match, client and matter, and the matter group has the single capture 001.
            var regular = new Regular { Options = "IgnoreCase, ExplicitCapture", Pattern = @"(?<client>\d+)-(?<matter>(\d)+)", Input = "Matters 10-001 and 20-002" };
            var match = regular.Match(0);
            Assert.Equal("10-001", match.Value);
            Assert.Equal(new[] { "10-001", "10", "001" }, match.Groups.Select(g => g.Value).ToArray());
            Assert.Equal(new[] { "001" }, match.Groups.Last().Captures.Select(c => c.Value).ToArray());
            match = match.NextMatch();
            // In "Matters 10-001 and 20-002", 20-002 starts at index 19. Match(12) starts inside
            // 10-001, where no match begins, so it finds 20-002.
            Assert.Equal(19, match.Index);
            Assert.False(match.NextMatch().Success);
            Assert.Equal("20-002", regular.Match(12).Value);
        }
    }
}
