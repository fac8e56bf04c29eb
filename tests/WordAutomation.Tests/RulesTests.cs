/*
 * Checks the contract of a WordApplication's jobs by running each one as a COM caller would, on an
 * STA thread through Ui, and then acting as the user in the windows it opens. Blocking await jobs
 * are started with Ui.Begin, so the test can press Close, Cancel or No while the job waits, and
 * the job's result is collected afterwards. Each test creates and disposes its own
 * WordApplication. Saves and prints are observed by filling concurrent queues from the library's
 * events while the test thread polls them.
 */
using System;
using System.IO;
using System.Linq;
using Ralberel.Zalsalor.WordAutomation;
using Xunit;

namespace WordAutomation.Tests
{
    /// <summary> The rules the jobs rest on: failures, and what Word's save, print and close reach. </summary>
    public class RulesTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test writes its files in a fresh
        /// folder of its own.
        /// </summary>
        private readonly string m_dir = Ui.TempFolder();

        [Fact]
        public void AFailedCommandReportsItsErrorAndAwaitReturnsIt()
        {
            var missing = Path.Combine(m_dir, "Missing.txt");
            using (var word = new WordApplication())
            {
                // The file doesn't exist, so the job returns a failed result that names the path
                // instead of throwing; a throw would reach the test wrapped by Ui.Sta.
                var result = Ui.Sta(() => word.EditDocument(Guid.NewGuid().ToString(), missing, false, null, "Missing"));
                Assert.False(result.Success);
                Assert.Contains(missing, result.ErrorMessage);

                // The blocking variant must fail in the same way and return at once rather than
                // wait for a window that never opens.
                var awaited = Ui.Sta(() => word.AwaitEditDocument(missing, null, "Missing"));
                Assert.False(awaited.Success);
                Assert.Contains(missing, awaited.ErrorMessage);

                // A merge document without its data source can't be merged.
                var main = Ui.Write(m_dir, "Main.rtf", @"{\rtf1{\*\mailmerge\mmmaintypeletters}Dear {\field{\*\fldinst { MERGEFIELD Name }}}}");
                var merged = Ui.Sta(() => word.EnsureMerged(main, 0));
                Assert.False(merged.Success);
                Assert.Equal("The document is a mail merge main document without a data source.", merged.ErrorMessage);
                // A plain text file isn't a merge main document, so there is nothing to merge and
                // no value comes back.
                Assert.Null(Ui.Sta(() => word.EnsureMerged(Ui.Write(m_dir, "Plain.txt", "Plain"), 0)).Value);
            }
        }

        [Fact]
        public void AwaitReturnsWhenTheUserClosesItsDocumentAndKeepsTheFile()
        {
            var file = Ui.Write(m_dir, "Draft.txt", "Draft");
            using (var word = new WordApplication())
            {
                // The await job blocks until the document closes, so it is started here and joined
                // only after the window has been closed.
                var awaited = Ui.Begin(() => word.AwaitEditTemporaryDocument(file, null, "Draft"));
                Ui.Press(Ui.Window("Draft"), "Close");
                var result = awaited();
                Assert.True(result.Success, result.ErrorMessage);
                Assert.Equal(file, ((DocInfo)result.Value).FullName);
                // The job can return before the window has finished hiding, so this polls for up
                // to about ten seconds.
                Ui.WaitUntil(() => !Ui.IsOpen("Draft"), "the window stays open");
            }
            // Closing the document and disposing the application must leave the temporary file in
            // place.
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void AnUnsavedDocumentAsksBeforeItCloses()
        {
            using (var word = new WordApplication())
            {
                // The merge fills in the first data row, whose MatterNo matches the matter id
                // passed here.
                var awaited = Ui.Begin(() => word.AwaitMergeAndEditDocument(Ui.Template(m_dir), Ui.Data(m_dir), "Letter", "10000", "1000-001", 0));
                var window = Ui.Window("Letter");
                Ui.Press(window, "Close");
                // Cancel on the question must keep the document and its window open, so the await
                // job keeps waiting.
                Ui.Press(Ui.Window("Microsoft Word"), "Cancel");
                Ui.WaitUntil(() => !Ui.IsOpen("Microsoft Word"), "the question stays");
                Assert.True(Ui.IsOpen("Letter"));

                Ui.Press(window, "Close");
                // No discards the changes; only then does the await job return, carrying the
                // matter id.
                Ui.Press(Ui.Window("Microsoft Word"), "No");
                var result = awaited();
                Assert.True(result.Success, result.ErrorMessage);
                Assert.Equal("1000-001", ((DocInfo)result.Value).MatterId);
                Ui.WaitUntil(() => !Ui.IsOpen("Letter"), "the window stays open");
            }
        }

        [Fact]
        public void WordSavesASendToDocumentAndTheLibraryAnyOther()
        {
            var template = Ui.Template(m_dir);
            var note = Ui.Write(m_dir, "Note.txt", "A note");
            using (var word = new WordApplication())
            {
                var saved = new System.Collections.Concurrent.ConcurrentQueue<DocInfo>();
                word.DocumentSaved += saved.Enqueue;

                // No data file: the template itself is opened, to be sent to the matter.
                Assert.True(Ui.Sta(() => word.MergeAndEditDocument(Guid.NewGuid().ToString(), template, null, "Send to", "10000", "1000-001", 0)).Success);
                var window = Ui.Window("Send to");
                Ui.Type(window, "Edited");
                Ui.Press(window, "Save");
                // With no data file, the template itself is open, so Word writes it directly and
                // the library raises no DocumentSaved.
                Ui.WaitUntil(() => File.ReadAllText(template) == "Edited", "Word did not save the document");
                Assert.Empty(saved);

                Assert.True(Ui.Sta(() => word.EditDocument(Guid.NewGuid().ToString(), note, false, null, "Note")).Success);
                window = Ui.Window("Note");
                Ui.Type(window, "Edited note");
                Ui.Press(window, "Save");
                // An ordinary document is saved by the library, which raises DocumentSaved exactly
                // once, for this file.
                Ui.WaitUntil(() => saved.Count == 1, "the library did not save the document");
                Assert.Equal(note, saved.Single().FullName);
                Assert.Equal("Edited note", File.ReadAllText(note));
            }
        }

        [Fact]
        public void PrintingInWordIsReported()
        {
            var note = Ui.Write(m_dir, "Memo.txt", "A memo");
            using (var word = new WordApplication())
            {
                var printing = new System.Collections.Concurrent.ConcurrentQueue<DocInfo>();
                word.DocumentBeforePrint += printing.Enqueue;
                Assert.True(Ui.Sta(() => word.EditDocument(Guid.NewGuid().ToString(), note, false, null, "Memo")).Success);
                // Press doesn't wait for the click to be handled, so the event is polled for
                // below.
                Ui.Press(Ui.Window("Memo"), "Print");
                Ui.WaitUntil(() => printing.Count == 1, "no print was reported");
                Assert.Equal(note, printing.Single().FullName);
            }
        }
    }
}
