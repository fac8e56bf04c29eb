/*
 * Drives the Word add-in end to end. Word builds an application object, writes the given text to a
 * temporary file and opens it as the document. It then calls the add-in's three entry-point
 * methods in order and creates the single ribbon for that document. Each JobTests test presses one
 * ribbon button inside Ui.Run, which plays the Send To dialog steps. Afterwards it checks what the
 * add-in left behind: the uploaded file, found through the shared fixture's journal, the
 * document's properties and which document is active.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.VisualStudio.Tools.Office;
using Ralberel.Zalsalor.Repository.MSWord;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using SendTo.Tests;
using Xunit;
using Resources = Ralberel.Zalsalor.Repository.MSWord.Properties.Resources;
using Settings = Ralberel.Zalsalor.Repository.MSWord.Properties.Settings;

namespace WordAddIn.Tests
{
    /// <summary>
    /// Plays Word: a document opened from a file, the add-in loaded and its ribbon made for the
    /// document's window, as Word does.
    /// </summary>
    internal sealed class Word : IServiceProvider
    {
        /// <summary>
        /// These are public so tests can press ribbon buttons and read the add-in's flags directly.
        /// </summary>
        public readonly ApplicationClass App;
        public readonly ThisAddIn AddIn = new ThisAddIn();
        public readonly Ribbon1 Ribbon;
        public readonly Document Document;

        /// <summary>
        /// The file name becomes the document's name and so the uploaded file's name; version
        /// decides which ribbon icon is expected.
        /// </summary>
        public Word(string version, string fileName, string text)
        {
            App = new ApplicationClass { Version = version };
            var file = Path.Combine(Ui.TempFolder(), fileName);
            File.WriteAllText(file, text);
            Document = App.Documents.Open(file);
            IEntryPoint entryPoint = AddIn;
            // Initialize receives this object as the service provider, so the add-in can ask it
            // for the application. Initialization completes before any ribbon is created.
            entryPoint.Initialize(this);
            entryPoint.InitializeDataBindings();
            entryPoint.FinishInitialization();
            // Single fails the test unless exactly one ribbon is made for the one document.
            Ribbon = (Ribbon1)((IOfficeEntryPoint)AddIn).CreateRibbons(Document).Single();
        }

        /// <summary>Shows Word's window of the document and presses a ribbon button in it.</summary>
        public void Press(Microsoft.Office.Tools.Ribbon.RibbonButton button)
        {
            // A visible form titled with the active window's caption is shown, and DoEvents lets
            // it appear before the click. The form is disposed once the click handler returns.
            using (var window = new Form { Text = App.ActiveWindow.Caption })
            {
                window.Show();
                System.Windows.Forms.Application.DoEvents();
                ((Button)button.Control).PerformClick();
            }
        }

        public DocumentPropertiesClass Custom { get { return (DocumentPropertiesClass)Document.CustomDocumentProperties; } }

        public object GetService(Type serviceType)
        {
            // Only the application object is served; any type it does not implement gets null.
            return serviceType.IsInstanceOfType(App) ? App : null;
        }
    }

    [Collection("NAV")]
    public class JobTests
    {
        private readonly NavFixture m_nav;

        public JobTests(NavFixture nav)
        {
            m_nav = nav;
        }

        /// <summary>The file the stand-in stored for a SavingFile of this name, and its URL.</summary>
        private string Uploaded(string fileName, out string url)
        {
            // Takes the last journal line that records a SavingFile of this file for client 1000,
            // matter 1000-001, and the URL after " -> " in it.
            var line = m_nav.Journal.Split('\n').Last(l => l.Contains("SavingFile: client 1000, matter 1000-001, file " + fileName + " -> "));
            var address = url = line.Substring(line.IndexOf(" -> ") + 4).Trim();
            // Uploads of the same name are told apart by that URL: the stored file whose parent
            // folder name appears in it is returned. Single fails the test if none or several
            // match.
            return Directory.GetFiles(Path.Combine(m_nav.OutDir, "uploads", "1000", "1000-001"), fileName, SearchOption.AllDirectories).Single(f => address.Contains(Path.GetFileName(Path.GetDirectoryName(f))));
        }

        private static string TempCopy(Word word)
        {
            // Reads the add-in's private model and then the model's private m_fullName by
            // reflection; the save test expects that path to be gone afterwards.
            var model = typeof(ThisAddIn).GetField("m_model", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(word.AddIn);
            return (string)model.GetType().GetField("m_fullName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(model);
        }

        [Fact]
        public void RibbonTakesLabelTipsAndKeyTipFromResourcesAndTheModernIconOnWord15()
        {
            // Word 15.0 must get ZalsalorModern32 and 16.0 zalsalor32; one pixel at (16, 4) is
            // compared instead of whole bitmaps.
            foreach (var version in new[] { "15.0", "16.0" })
            {
                var ribbon = new Word(version, "a.txt", "a").Ribbon;
                foreach (var button in new[] { ribbon.saveToMatter1, ribbon.saveToMatter2, ribbon.saveToMatter3 })
                {
                    Assert.Equal("Sa&ve to Zalsalor...", button.Label);
                    Assert.Equal(Resources.SaveToZalsalorTip, button.ScreenTip);
                    Assert.Equal(Resources.SaveToZalsalorTip, button.SuperTip);
                    Assert.Equal("v", button.KeyTip);
                    var icon = version == "15.0" ? Resources.ZalsalorModern32 : Resources.zalsalor32;
                    Assert.Equal(icon.GetPixel(16, 4), ((Bitmap)button.Image).GetPixel(16, 4));
                }
            }
        }

        [Fact]
        public void SavesTheDocumentUnderItsIdAndTitleAndReopensItFromTheMatter()
        {
            var word = new Word("16.0", "Lejekontrakt.txt", "Hermed lejekontrakten for Noerregade 12.");
            var id = Guid.NewGuid();
            ((DocumentPropertiesClass)word.Document.BuiltInDocumentProperties)["Title"].Value = "Aftale 1/2";
            // DocumentId together with UseSendTo=true marks the document for a Send To save,
            // unlike the last test, where DocumentId alone yields only a notice.
            word.Custom.Add("DocumentId", false, MsoDocProperties.msoPropertyTypeString, id.ToString());
            word.Custom.Add("UseSendTo", false, MsoDocProperties.msoPropertyTypeBoolean, true);

            // Another save holds the saving mutex for a while: this save waits for it.
            var other = new Thread(() =>
            {
                // Creates the named mutex savingSendTo already owned and holds it for 3 seconds.
                // The 500 ms sleep before Ui.Run makes sure it is taken first, so the save has to
                // wait for it and still end within Ui.Run's two minutes.
                using (var mutex = new Mutex(true, "savingSendTo"))
                {
                    Thread.Sleep(3000);
                    mutex.ReleaseMutex();
                }
            });
            other.Start();
            Thread.Sleep(500);
            // The dialog is searched for matter 1000-001, given document type Notat and one
            // description per file, then confirmed with OK.
            Ui.Run(() => word.Press(word.Ribbon.saveToMatter2), Ui.ChooseMatter("1000-001", "1000-001", "Notat", i => "Aftale med Hansen"));
            other.Join();

            string url;
            // The title "Aftale 1/2" becomes the file name "Aftale 1_2.txt": the slash turns into
            // an underscore and the opened file's extension is kept.
            var uploaded = Uploaded("Aftale 1_2.txt", out url);
            // The document's id is part of the storage URL. UseSendTo does not reach the stored
            // text, and Word ends with the stored copy open from that URL.
            Assert.Contains(id.ToString(), url);
            Assert.Contains("Hermed lejekontrakten for Noerregade 12.", File.ReadAllText(uploaded));
            Assert.DoesNotContain("UseSendTo", File.ReadAllText(uploaded));
            Assert.False(File.Exists(TempCopy(word)));
            Assert.False(word.AddIn.NoSaveAs);
            Assert.Equal(new Uri(url), new Uri(word.App.ActiveDocument.FullName));
        }

        [Fact]
        public void SavesTheMergedLetterAndClosesBoth()
        {
            var word = new Word("16.0", "Brev.txt", "Kaere { MERGEFIELD Navn }, vi har modtaget depositum.");
            var data = Path.Combine(Ui.TempFolder(), "data.txt");
            File.WriteAllText(data, "Navn;By\r\nHansen;Aarhus\r\n");
            // MergeToDoc=true makes the merged result the thing saved: the stored text has the
            // field filled from data.txt's row and no MERGEFIELD left.
            word.Document.MailMerge.OpenDataSource(data);
            word.Custom.Add("MergeToDoc", false, MsoDocProperties.msoPropertyTypeBoolean, true);
            // OpenAfterSave is a user setting shared by every test, so it is put back in finally;
            // while off, the save leaves no document active.
            Settings.Default.OpenAfterSave = false;
            try
            {
                Ui.Run(() => word.Press(word.Ribbon.saveToMatter1), Ui.ChooseMatter("1000-001", "1000-001", "Notat", i => "Aftale med Hansen"));
            }
            finally
            {
                Settings.Default.OpenAfterSave = true;
            }

            string url;
            var text = File.ReadAllText(Uploaded("Brev.txt", out url));
            Assert.Contains("Kaere Hansen, vi har modtaget depositum.", text);
            Assert.DoesNotContain("MERGEFIELD", text);
            Assert.Null(word.App.ActiveDocument);
        }

        [Fact]
        public void StoredDocumentNotMarkedForSendToOnlyGetsTheNotice()
        {
            var word = new Word("16.0", "Stored.txt", "Gemt i Zalsalor.");
            word.Custom.Add("DocumentId", false, MsoDocProperties.msoPropertyTypeString, Guid.NewGuid().ToString());

            Ui.Run(() => word.Press(word.Ribbon.saveToMatter3), forms =>
            {
                // The one step closes the form captioned Zalsalor. Nothing is then uploaded under
                // the file's name, and the same document stays active.
                var notice = forms.FirstOrDefault(f => f.Text == "Zalsalor");
                notice?.Close();
                return notice != null;
            });

            Assert.DoesNotContain("Stored.txt", m_nav.Journal);
            Assert.Same(word.Document, word.App.ActiveDocument);
        }
    }
}
