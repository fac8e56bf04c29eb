/*
 * Runs the send-to check-in job, Process.Update, on one local file with scripted dialog steps,
 * then reads the NAV fixture's journal. ChooseDocument supplies the user's steps. One test uploads
 * successfully and checks that the file lands as a new version of the chosen document. The other
 * makes the upload throw and checks that the check-out is undone.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Xunit;

namespace SendTo.Tests
{
    [Collection("NAV")]
    public class CheckInJobTests
    {
        private readonly NavFixture m_nav;

        public CheckInJobTests(NavFixture nav)
        {
            m_nav = nav;
        }

        /// <summary>
        /// The user's steps in the check-in dialog: search, pick the document the file replaces,
        /// write the version comment, OK.
        /// </summary>
        private static Func<Form[], bool>[] ChooseDocument(string query, string comment)
        {
            return new Func<Form[], bool>[]
            {
                forms =>
                {
                    // Returns false until some open form shows the Query box.
                    var text = forms.Select(f => Ui.Find<TextBox>(f, "Query")).FirstOrDefault(t => t != null);
                    if (text == null)
                        return false;
                    text.Text = query;
                    return Ui.Click(forms, "Search");
                },
                forms =>
                {
                    var documents = forms.Select(f => Ui.Find<ListBox>(f, "Documents")).First(l => l != null);
                    // Waits until the search has put at least two entries in the list. Index 1 is
                    // picked, and column 3 of the first Files row takes the version comment.
                    if (documents.Items.Count < 2)
                        return false;
                    documents.SelectedIndex = 1;
                    Ui.Find<DataGridView>(documents.FindForm(), "Files").Rows[0].Cells[3].Value = comment;
                    return Ui.Click(forms, "OK");
                }
            };
        }

        [Fact]
        public void ChecksInTheFileAsNewVersion()
        {
            var file = Path.Combine(Ui.TempFolder(), "Lejekontrakt v2.docx");
            File.WriteAllText(file, "ny version");

            Ui.Run(() => Process.Update(null, SendJobTests.GetFiles(file), SendJobTests.ProgramSaveFile), ChooseDocument("Lejekontrakt", "Rettet depositum"));

            var journal = m_nav.Journal;
            Assert.Contains("CheckOutFile: client 1000, matter 1000-001, document {5B0C2F8E-4D8A-4C5C-9E0B-3F0D6A2E1C01}", journal);
            Assert.Contains("CheckInFile: client 1000, matter 1000-001, document {5B0C2F8E-4D8A-4C5C-9E0B-3F0D6A2E1C01}, comment 'Rettet depositum'", journal);
            // The upload is stored under the client, the matter and the first part of the document
            // GUID. It keeps the document's own name, Lejekontrakt.docx, not the local file's
            // name, and must match the sent file byte for byte.
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(m_nav.OutDir, "uploads", "1000", "1000-001", "5B0C2F8E", "Lejekontrakt.docx")));
        }

        [Fact]
        public void FailedUploadUndoesTheCheckOut()
        {
            var file = Path.Combine(Ui.TempFolder(), "Kontrakt.pdf");
            File.WriteAllText(file, "pdf");
            // Every upload attempt throws, so the job cannot check the file in.
            SaveFile failing = (r, s, f, d, url, p) => { throw new IOException("no network"); };

            // After the failure, one extra step clicks Close.
            Ui.Run(() => Process.Update(null, SendJobTests.GetFiles(file), failing),
                ChooseDocument("Ansættelse*", "v2").Concat(new Func<Form[], bool>[] { forms => Ui.Click(forms, "Close") }).ToArray());

            var journal = m_nav.Journal;
            Assert.Contains("UndoCheckOutFile: client 1001, matter 1001-001, document {7A1D3E9F-2B4C-4D5E-8F60-718293A4B501}", journal);
            // The check-out is undone, and no check-in is logged for that client.
            Assert.DoesNotContain("CheckInFile: client 1001", journal);
        }
    }
}
