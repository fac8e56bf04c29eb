/*
 * Exposes Word to COM clients as a set of commands that create documents from templates, run mail
 * merges, open files for editing, print, save, export to PDF and list merge fields. Every command
 * runs its Word calls through m_wordApp's Safe methods and returns the outcome as an
 * AutomationResult. The private merge helpers near the end build or open a document, tag it with
 * an id, caption and client/matter numbers, run a step supplied by the caller, activate the
 * document and register the files they used with m_fileDeleter. Word's before-save, before-print
 * and before-close handlers raise DocumentSaved, DocumentBeforePrint and DocumentBeforeClose, and
 * the Await wrapper blocks until DocumentBeforeClose reports the id it generated. Any save or
 * close the code performs itself must set the shared m_inhibitSave flag first, or those handlers
 * may cancel it and prompt the user.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.IO;
using Ralberel.Zalsalor.WordAutomation.Extensions;
using Ralberel.Zalsalor.WordAutomation.Properties;
using Ralberel.Zalsalor.WordAutomation.Views;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using NLog;
using Application = Microsoft.Office.Interop.Word.Application;

namespace Ralberel.Zalsalor.WordAutomation
{
    [ComVisible(true)]
    [Guid("34458217-2738-4E4C-A4C1-A0599BCCF881")]
    [ProgId("WordApplication")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_IWordApplication))]
    [ComSourceInterfaces(typeof(_IWordApplicationEvents))]
    public sealed partial class WordApplication : _IWordApplication, IDisposable
    {
        /// <summary>
        /// Word options key under HKEY_CURRENT_USER; {0} is filled with Version, so the key follows
        /// whichever Word version the automation object reports.
        /// </summary>
        private const string WordOptionsKeyFormat = @"Software\Microsoft\Office\{0}\Word\Options";
        /// <summary>
        /// Registry value read and written by SQLSecurityCheck; when the value is missing the
        /// getter treats it as 1, meaning the check is on.
        /// </summary>
        private const string SqlSecurityCheckName = "SQLSecurityCheck";

        /// <summary>
        /// Set just before the code saves or closes a document itself and reset in a finally block.
        /// OnDocumentBeforeSave and OnDocumentBeforeClose read it to let that operation through
        /// without cancelling it or showing a dialog. It is one flag for the whole object, so it
        /// assumes only one programmatic save or close is in progress at a time.
        /// </summary>
        private bool m_inhibitSave;

        /// <summary>
        /// Collects the temporary files, templates and data sources that the commands register.
        /// Await unregisters the file of a document that closes while it is being awaited. Disposed
        /// together with this object.
        /// </summary>
        private readonly FileDeleter m_fileDeleter = new FileDeleter();
        /// <summary>
        /// Every Word call goes through this object's Safe methods. CleanUp and ReleaseWord free
        /// the Word instance it holds, and Dispose releases it.
        /// </summary>
        private readonly SafeCOMStaWord m_wordApp = new SafeCOMStaWord();

        /// <summary>
        /// Subscribes to m_wordApp's Initialize and Cleanup events at construction, so they are in
        /// place before the first command reaches Word.
        /// </summary>
        public WordApplication()
        {
            m_wordApp.Initialize += Instance_Initialize;
            m_wordApp.Cleanup += Instance_Cleanup;
        }
        /// <summary>
        /// Blocking form of EditMergeTemplate: Await supplies a fresh id, creates the document,
        /// then returns only after that document's close has been reported.
        /// </summary>
        public AutomationResult AwaitEditMergeTemplate(string mergeDataSourceFilename, string caption, int saveFormat)
        {
            return Await(id =>
            {
                return EditMergeTemplate(id, mergeDataSourceFilename, caption, saveFormat);
            });
        }
        /// <summary>
        /// Releases the Word instance through m_wordApp.FreeObject, outside Safe; it does exactly
        /// what ReleaseWord does.
        /// </summary>
        public AutomationResult CleanUp()
        {
            return AutomationResult.FromCommand(() =>
            {
                m_wordApp.FreeObject();
                return null;
            });
        }

        /// <summary>
        /// Runs cmd with a newly generated document id, then blocks until OnDocumentBeforeClose
        /// raises DocumentBeforeClose with a DocInfo carrying that id. The result is that DocInfo,
        /// or null if the wait ends some other way. A failed cmd opens no document, so its error is
        /// the result and nothing is awaited.
        /// </summary>
        private AutomationResult Await(Func<string, AutomationResult> cmd)
        {
            return Safe(wrdApp =>
            {
                // Each awaited call gets its own GUID string, so concurrent Await calls only react
                // to the close of their own document.
                var id = System.Guid.NewGuid().ToStringInvariant();
                DocInfo retVal = null;
                using (var closed = new ManualResetEvent(false))
                {
                    // Other documents closing raise the same event; the id comparison filters them
                    // out.
                    DocInfoEventHandler ev = docInfo =>
                    {
                        if (id == docInfo.ID)
                        {
                            retVal = docInfo;
                            // The document the user edited is taken out of m_fileDeleter before
                            // the waiter wakes, so the caller can still read it from
                            // retVal.FullName.
                            m_fileDeleter.Unregister(retVal.FullName);
                            closed.Set();
                        }
                    };
                    // The handler is attached before cmd runs, so even a document closed right
                    // after it is created cannot be missed.
                    DocumentBeforeClose += ev;
                    try
                    {
                        var result = cmd(id);
                        if (!result.Success)
                            throw new InvalidOperationException(result.ErrorMessage);
                        // No timeout: the call returns only after the matching close is reported.
                        closed.WaitOne();
                    }
                    finally
                    {
                        // Detached in finally, so a throwing cmd does not leave a handler that
                        // captures the disposed event handle.
                        DocumentBeforeClose -= ev;
                    }
                }

                return retVal;
            });
        }
        /// <summary>
        /// Creates a blank document, stamps it with documentId and caption, attaches the merge data
        /// source and saves it once to a temporary file in the requested format. The result is the
        /// document's DocInfo. documentId must be a GUID string or the Guid constructor throws.
        /// </summary>
        public AutomationResult EditMergeTemplate(string documentId, string mergeDataSourceFilename, string caption, int saveFormat)
        {
            return Safe(wrdApp =>
            {
                var doc = wrdApp.Documents.Add();
                InitNewDocument(doc);

                var useSendTo = false;
                doc.SetDocumentId(new Guid(documentId), caption, useSendTo);

                doc.SetMergeFile(mergeDataSourceFilename);

                // Path.GetTempFileName creates a zero-byte file, which SaveAs then overwrites with
                // the document.
                var docFilename = Path.GetTempFileName();
                // The save is the code's own, so m_inhibitSave keeps OnDocumentBeforeSave from
                // cancelling it.
                m_inhibitSave = true;
                try
                {
                    doc.SaveAs(docFilename, (Microsoft.Office.Interop.Word.WdSaveFormat)saveFormat);
                }
                finally
                {
                    m_inhibitSave = false;
                }
                // The temporary document and the data source are both handed to m_fileDeleter; the
                // document is removed from it again if an Await sees it close.
                m_fileDeleter.Register(docFilename);
                m_fileDeleter.Register(mergeDataSourceFilename);

                return doc.GetDocInfo();
            });
        }

        /// <summary>
        /// Brings the document to the front in Word; every path that creates or opens a document
        /// for use calls this.
        /// </summary>
        private static void InitNewDocument(Document doc)
        {
            doc.Activate();
        }

        /// <summary>
        /// Retries cmd with doubling pauses of 100, 200, 400 ms and so on while the pause stays
        /// within Settings.Default.MaxRetryDelayMs. A final attempt follows whose exception reaches
        /// the caller. With a maximum of 1000 there are four tries after waits of 100, 200, 400 and
        /// 800 ms, then the fifth call. A maximum below 100 gives a single call.
        /// </summary>
        private static void AutoRetry(Action cmd)
        {
            for (int i = 100; i <= Settings.Default.MaxRetryDelayMs; i += i)
            {
                try
                {
                    cmd();
                }
                catch
                {
                    Thread.Sleep(i);
                    continue;
                }
                return;
            }
            cmd();
        }

        /// <summary>
        /// Blocking form of MergeAndEditDocument: it returns once the merged document is closed.
        /// </summary>
        public AutomationResult AwaitMergeAndEditDocument(string templateFilename, string mergeDataSourceFilename, string caption, string clientNo, string matterNo, int saveFormat)
        {
            return Await(id => { return MergeAndEditDocument(id, templateFilename, mergeDataSourceFilename, caption, clientNo, matterNo, saveFormat); });
        }

        /// <summary>
        /// The only merge command that sets useSendTo to true. OnDocumentBeforeSave and
        /// SaveDocument check this flag through GetUseSendTo and leave saves of such documents
        /// alone.
        /// </summary>
        public AutomationResult MergeAndEditDocument(string documentId, string templateFilename, string mergeDataSourceFilename, string caption, string clientNo, string matterNo, int saveFormat)
        {
            const bool useSendTo = true;
            return MergeDocumentAndDoStuff(new Guid(documentId), clientNo, matterNo, templateFilename, mergeDataSourceFilename, caption, useSendTo,
                doc =>
                {
                    // Stores the requested save format on the document, so a later interactive
                    // save can read it back through GetFileFormat.
                    doc.SetFileFormat((WdSaveFormat)saveFormat);
                    return doc.GetDocInfo();
                });
        }

        /// <summary>
        /// Blocking form of EditDocument that always opens the file writable.
        /// </summary>
        public AutomationResult AwaitEditDocument(string documentFilename, string mergeDataSourceFilename,
            string caption)
        {
            return Await(id => { return EditDocument(id, documentFilename, false, mergeDataSourceFilename, caption); });
        }

        /// <summary>
        /// Opens an existing file for editing. When it is writable, the file is stamped with the id
        /// and caption and saved at once, with saving inhibited so no dialog appears. A read-only
        /// open skips both the id and the save. The merge data source is attached either way and
        /// registered with m_fileDeleter.
        /// </summary>
        public AutomationResult EditDocument(string documentId, string documentFilename, bool openReadOnly, string mergeDataSourceFilename, string caption)
        {
            return Safe(wrdApp =>
            {
                // Documents.Open with ConfirmConversions false and ReadOnly set from openReadOnly.
                var doc = wrdApp.Documents.Open(documentFilename, false, openReadOnly);
                InitNewDocument(doc);
                if (!openReadOnly)
                {
                    var useSendTo = false;
                    doc.SetDocumentId(new Guid(documentId), caption, useSendTo);
                }
                doc.SetMergeFile(mergeDataSourceFilename);
                if (!openReadOnly)
                {
                    // Persists the new id to the file immediately; without m_inhibitSave,
                    // OnDocumentBeforeSave would cancel this save.
                    m_inhibitSave = true;
                    try
                    {
                        doc.Save();
                    }
                    finally
                    {
                        m_inhibitSave = false;
                    }
                }
                // The caption form of Activate is used here, while InitNewDocument above only
                // activates.
                doc.Activate(caption);
                m_fileDeleter.Register(mergeDataSourceFilename);
                return doc.GetDocInfo();
            });
        }
        /// <summary>
        /// Blocking form of EditDocumentWorkflow that opens the file writable.
        /// </summary>
        public AutomationResult AwaitEditDocumentWorkflow(string documentFilename, string mergeDataSourceFilename,
            string caption)
        {
            return Await(id => { return EditDocumentWorkflow (id, documentFilename, false, mergeDataSourceFilename, caption); });
        }
        /// <summary>
        /// Same flow as EditDocument, except nothing is saved after the id is set, and the
        /// field-code display follows the data-source outcome.
        /// </summary>
        public AutomationResult EditDocumentWorkflow(string documentId, string documentFilename, bool openReadOnly, string mergeDataSourceFilename, string caption)
        {
            return Safe(wrdApp =>
            {
                var doc = wrdApp.Documents.Open(documentFilename, false, openReadOnly);
                InitNewDocument(doc);
                if (!openReadOnly)
                {
                    var useSendTo = false;
                    doc.SetDocumentId(new Guid(documentId), caption, useSendTo);
                }
                // SetMergeFile's result picks the view: 0 shows merged values when the data source
                // was attached, and -1 (COM true) shows the raw field codes when it was not.
                doc.MailMerge.ViewMailMergeFieldCodes = doc.SetMergeFile(mergeDataSourceFilename) ? 0 : -1;
                if (!openReadOnly)
                {
                    m_inhibitSave = true;
                    try
                    {
                    }
                    finally
                    {
                        m_inhibitSave = false;
                    }
                }
                doc.Activate(caption);
                m_fileDeleter.Register(mergeDataSourceFilename);
                return doc.GetDocInfo();
            });
        }

        /// <summary>
        /// Opens the file and, unless it was opened read-only, detaches its merge data source and
        /// saves it in place. A read-only open just returns the document's info.
        /// </summary>
        public AutomationResult RemoveDocumentMergeDataSource(string documentFilename, bool openReadOnly)
        {
            return Safe(wrdApp =>
            {
                var doc = wrdApp.Documents.Open(documentFilename, false, openReadOnly);
                if (!openReadOnly)
                {
                    doc.RemoveMergeFile();
                    // The save is the code's own, so m_inhibitSave keeps OnDocumentBeforeSave from
                    // taking it over.
                    m_inhibitSave = true;
                    try
                    {
                        doc.Save();
                    }
                    finally
                    {
                        m_inhibitSave = false;
                    }
                }
                return doc.GetDocInfo();
            });
        }
        /// <summary>
        /// Blocking form of EditTemporaryDocument that opens the file writable.
        /// </summary>
        public AutomationResult AwaitEditTemporaryDocument(string documentFilename, string mergeDataSourceFilename,
            string caption)
        {
            return Await(id => { return EditTemporaryDocument(id, documentFilename, false, mergeDataSourceFilename, caption); });
        }
        /// <summary>
        /// Runs EditDocument and, only when it succeeds, registers the document file itself for
        /// deletion. A failed open leaves the caller's file alone.
        /// </summary>
        public AutomationResult EditTemporaryDocument(string documentId, string documentFilename, bool openReadOnly, string mergeDataSourceFilename, string caption)
        {
            var retVal = EditDocument(documentId, documentFilename, openReadOnly, mergeDataSourceFilename, caption);
            if (retVal.Success)
            {
                m_fileDeleter.Register(documentFilename);
            }
            return retVal;
        }

        /// <summary>
        /// Merges the template with the data source, adds the background images and writes the
        /// result to documentSaveFilename in saveFormat, then closes it without showing it. A fresh
        /// id is generated, and there is no caption or client/matter number.
        /// </summary>
        public AutomationResult SaveMergedDocument(string documentSaveFilename, string templateFilename, string mergeDataSourceFilename, string firstBGImagePagePath, string nextBGImagePagePath, int saveFormat)
        {
            const bool useSendTo = false;
            return MergeDocumentAndDoStuff(Guid.NewGuid(), null, null, templateFilename, mergeDataSourceFilename, null, useSendTo,
                wrdDoc =>
                {
                    // SetWatermark receives one image path for the first page and one for the
                    // following pages.
                    wrdDoc.SetWatermark(firstBGImagePagePath, nextBGImagePagePath);

                    //save & close document (this type of command never displays document to user)
                    m_inhibitSave = true;
                    try
                    {
                        wrdDoc.SaveAs(documentSaveFilename, (Microsoft.Office.Interop.Word.WdSaveFormat)saveFormat);
                    }
                    finally
                    {
                        m_inhibitSave = false;
                    }
                    // Closes the document without saving again; the file on disk already holds the
                    // merged content.
                    SilentClose(wrdDoc);

                    return null; //no GetDocInfo() result needed
                });
        }
        /// <summary>
        /// Like SaveMergedDocument, but through CreateDocumentAndDoStuff. The data source is only
        /// attached and no merge is run, so the saved file still holds the template's merge fields.
        /// </summary>
        public AutomationResult SaveDocument(string documentSaveFilename, string templateFilename, string mergeDataSourceFilename, string firstBGImagePagePath, string nextBGImagePagePath, int saveFormat)
        {
            const bool useSendTo = false;
            return CreateDocumentAndDoStuff(Guid.NewGuid(), null, null, templateFilename, mergeDataSourceFilename, null, useSendTo,
                wrdDoc =>
                {
					wrdDoc.SetWatermark(firstBGImagePagePath, nextBGImagePagePath);

                    //save & close document (this type of command never displays document to user)
                    m_inhibitSave = true;
                    try
                    {
                        wrdDoc.SaveAs(documentSaveFilename, (Microsoft.Office.Interop.Word.WdSaveFormat)saveFormat);
                    }
                    finally
                    {
                        m_inhibitSave = false;
                    }
                    SilentClose(wrdDoc);

                    return null; //no GetDocInfo() result needed
                });
        }
        /// <summary>
        /// Like SaveMergedDocument, but always writes PDF to pdfSaveFilename whatever the caller's
        /// format.
        /// </summary>
        public AutomationResult PdfExportMergedDocument(string pdfSaveFilename, string templateFilename, string mergeDataSourceFilename, string firstBGImagePagePath, string nextBGImagePagePath)
        {
            const bool useSendTo = false;
            return MergeDocumentAndDoStuff(Guid.NewGuid(), null, null, templateFilename, mergeDataSourceFilename, null, useSendTo,
                wrdDoc =>
                {
                    wrdDoc.SetWatermark(firstBGImagePagePath, nextBGImagePagePath);

                    //save & close document (this type of command never displays document to user)
                    m_inhibitSave = true;
                    try
                    {
                        wrdDoc.SaveAs(pdfSaveFilename, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatPDF);
                    }
                    finally
                    {
                        m_inhibitSave = false;
                    }
                    SilentClose(wrdDoc);

                    return null; //no GetDocInfo() result needed
                });
        }
		 /// <summary>
		 /// Calls printui.dll's PrintUIEntryW with /y /n "&lt;printer&gt;", the command line that
		 /// makes the named printer the Windows default printer. When quiet is true, /q is appended
		 /// so no error messages are shown.
		 /// </summary>
		 [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Runtime.InteropServices.SafeArrayTypeMismatchException.#ctor(System.String)")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        private void SetPrinter(string nameOrUnc, bool quiet)
        {
            // The printer name is wrapped in quotes so names and UNC paths that contain spaces
            // stay one argument.
            String options = "/y /n \"" + nameOrUnc + "\"";
            if (quiet)
                options = options + " /q";
            PrintUIEntryW(IntPtr.Zero, IntPtr.Zero, options, 0);
        }

        /// <summary>
        /// Native entry point of the Windows printer UI library. The window handle and instance are
        /// passed as zero, and the whole request is carried in the command line.
        /// </summary>
        [DllImport("printui.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern void PrintUIEntryW(IntPtr hwnd, IntPtr hinst, String lpszCmdLine, int nCmdShow);

        /// <summary>
        /// Merges the template, adds the background images and prints the result on the chosen
        /// printer and paper trays. If a file name is given, the printed document is also saved in
        /// saveFormat, and it is always closed without being shown. The active printer is switched
        /// only for the print and put back afterwards.
        /// </summary>
        public AutomationResult PrintMergedDocument(string templateFilename, string mergeDataSourceFilename, string firstBGImagePagePath, string nextBGImagePagePath, string activePrinter, int firstPageTray, int otherPagesTray, int numberOfCopies, string documentSaveFilename, int saveFormat)
        {
            if (activePrinter != null) LogInternal.Info("PrintMergedDocument.activePrinter : " + activePrinter);
            const bool useSendTo = false;
            // A copy count of 0 becomes 1; any other value, negative ones included, goes to
            // PrintOut as is.
            if (numberOfCopies == 0)
            {
                numberOfCopies = 1;
            }

            return MergeDocumentAndDoStuff(Guid.NewGuid(), null, null, templateFilename, mergeDataSourceFilename, null, useSendTo,
                wrdDoc =>
                {
                    wrdDoc.SetWatermark(firstBGImagePagePath, nextBGImagePagePath);

                    // PrintOut's Background argument is false, so it returns only once the
                    // document is printed, before the document is closed.
                    object objBackground = false;
                    string prevPrinter = null;
                    // Only a non-empty activePrinter triggers the switch; prevPrinter stays null
                    // otherwise, and the finally block then has nothing to restore.
                    if (!string.IsNullOrEmpty(activePrinter))
                    {
                        prevPrinter = wrdDoc.Application.ActivePrinter;
                        // SetPrinter makes activePrinter the Windows default printer, and it does
                        // so non-quietly.
                        SetPrinter(activePrinter, false);
                    }
                    try
                    {
                        // The tray numbers are cast directly to WdPaperTray, so callers must pass
                        // Word's own tray values.
                        wrdDoc.PageSetup.FirstPageTray = (WdPaperTray)firstPageTray;
                        wrdDoc.PageSetup.OtherPagesTray = (WdPaperTray)otherPagesTray;
                        // document is not shown, only sent to printer
                        wrdDoc.PrintOut
                        (
                            ref objBackground, // Background
                            Type.Missing, // Append
                            Type.Missing, // Range
                            Type.Missing, // OutputFileName
                            Type.Missing, // From
                            Type.Missing, // To
                            Type.Missing, // Item
                            numberOfCopies, // Copies
                            Type.Missing, // Pages
                            Type.Missing, // PageType
                            Type.Missing, // PrintToFile
                            Type.Missing, // Collate
                            Type.Missing, // ActivePrinterMacGX
                            Type.Missing, // ManualDuplexPrint
                            Type.Missing, // PrintZoomColumn
                            Type.Missing, // PrintZoomRow
                            Type.Missing, // PrintZoomPaperWidth
                            Type.Missing // PrintZoomPaperHeight
                        );
                    }
                    finally
                    {
                        // The previous printer is restored quietly in finally, even when PrintOut
                        // throws.
                        if (!String.IsNullOrEmpty(prevPrinter))
                        {
                            SetPrinter(prevPrinter, true);
                        }
                    }
                    // Saving after the print is optional; an empty or null documentSaveFilename
                    // skips it.
                    if (!string.IsNullOrEmpty(documentSaveFilename))
                    {
                        m_inhibitSave = true;
                        try
                        {
                            wrdDoc.SaveAs(documentSaveFilename, (Microsoft.Office.Interop.Word.WdSaveFormat)saveFormat);
                        }
                        finally
                        {
                            m_inhibitSave = false;
                        }
                    }
                    SilentClose(wrdDoc);

                    return null; //no GetDocInfo() result needed
                });
        }

        /// <summary>
        /// Closes a document with SaveChanges false, with m_inhibitSave set. OnDocumentBeforeClose
        /// then skips its "save changes?" prompt and only raises DocumentBeforeClose. The flag is
        /// cleared in finally even if Close throws.
        /// </summary>
        private void SilentClose(_Document doc)
        {
            //close document (this type of command never displays document to user)
            m_inhibitSave = true;
            try
            {
                object saveChanges = false;
                object originalFormat = Type.Missing;
                object routeDocument = Type.Missing;
                doc.Close(ref saveChanges, ref originalFormat, ref routeDocument);
            }
            finally
            {
                m_inhibitSave = false;
            }
        }

        /// <summary>
        /// Joins several files into one document. The first file is opened normally, and every
        /// later one is appended at the end of the text as a subdocument while a progress window is
        /// shown. Then the original view is restored and the caret moves to the start. Every input
        /// file is registered for deletion, and the result is the combined document's DocInfo. An
        /// empty list returns null.
        /// </summary>
        public AutomationResult MuxDocuments(StringCollection filenames, string caption)
        {
            return Safe(wrdApp =>
                {
                    // Argument checks run inside Safe, so a null list, caption or entry is
                    // reported through the AutomationResult rather than thrown to the COM caller.
                    if (filenames == null) throw new ArgumentNullException("filenames");
                    if (caption == null) throw new ArgumentNullException("caption");
                    if (filenames.Any(x => x == null)) throw new ArgumentException("A filename is null");
                    if (wrdApp == null) throw new InvalidOperationException("wrdApp is null");
                    if (wrdApp.Documents == null) throw new InvalidOperationException("wrdApp.Documents  is null");

                    Document doc = null;
                    var viewType = default(WdViewType);
                    // The invisible owner form keeps the progress window above Word; both are
                    // disposed when the loop ends or throws.
                    using (var owner = CreateOwnerForm())
                    using (var progress = new ProgressForm
                        {
                            TopMost = true,
                            TopLevel = true,
                            ShowInTaskbar = false,
                        })
                    {
                        progress.Show(owner);
                        int n = filenames.Count();
                        int i = 0;
                        foreach (var filename in filenames)
                        {
                            //open or insert
                            if (doc == null)
                            {
                                // Only the first file is opened; it becomes the master document
                                // that the others are added to.
                                doc = OpenDocument(filename, wrdApp, false, false);
                                // The current view is saved so it can be put back once all files
                                // have been added. Master view is switched on here, before the
                                // first AddFromFile call.
                                viewType = doc.ActiveWindow.View.Type;
                                doc.ActiveWindow.View.Type = WdViewType.wdMasterView;
                                doc.ActiveWindow.Visible = true;
                            }
                            else
                            {
                                // hack: there is a bug (or this is some sort of weird feature).
                                // if AddToFile() is called more than one time on the same iInsertion,
                                // it will destroy the whole document. So we need to move the insertion
                                // point each time we add a file
                                object unit = WdUnits.wdStory;
                                object extend = Type.Missing;
                                // EndKey with wdStory moves the selection to the end of the whole
                                // document before each insertion.
                                wrdApp.Selection.EndKey(ref unit, ref extend);

                                //add file to EOT
                                object fileName = filename;
                                object confirmConversions = Type.Missing;
                                object readOnly = Type.Missing;
                                object passwordDocument = Type.Missing;
                                object passwordTemplate = Type.Missing;
                                object revert = Type.Missing;
                                object writePasswordDocument = Type.Missing;
                                object writePasswordTemplate = Type.Missing;
                                // Each later file is inserted as a subdocument at the selection,
                                // which was just moved to the end.
                                doc.Subdocuments.AddFromFile(ref fileName, ref confirmConversions, ref readOnly, ref passwordDocument, ref passwordTemplate, ref revert, ref writePasswordDocument, ref writePasswordTemplate);
                            }
                            progress.Text = Path.GetFileNameWithoutExtension(filename);
                            // The percentage uses i before it is incremented, so with 4 files the
                            // window shows 0, 25, 50 and 75, and never reaches 100.
                            progress.PercentValue = 100 * i++ / n;
                        }
                    }

                    if (doc != null)
                    {
                        // Restores the view that was active before master view was forced.
                        doc.ActiveWindow.View.Type = viewType;
                        doc.Activate(caption);

                        //Go to start of document
                        object unit = WdUnits.wdStory;
                        object extend = Type.Missing;
                        // HomeKey with wdStory puts the caret back at the very start of the
                        // combined document.
                        wrdApp.Selection.HomeKey(ref unit, ref extend);

                        // The first file, which is still open as the combined document, is
                        // registered along with the inserted ones.
                        foreach (var filename in filenames)
                        {
                            m_fileDeleter.Register(filename);
                        }
                        return doc.GetDocInfo();
                    }
                    return null;
                });
        }

        /// <summary>
        /// Blocking form of MergeAndEditTemporaryDocument: it returns once the merged temporary
        /// document is closed.
        /// </summary>
        public AutomationResult AwaitMergeAndEditTemporaryDocument(string templateFilename, string mergeDataSourceFilename, string caption, int saveFormat)
        {
            return Await(id => { return MergeAndEditTemporaryDocument (id, templateFilename, mergeDataSourceFilename, caption, saveFormat); });
        }
        /// <summary>
        /// Merges template and data source, then saves the result under a new temporary name in
        /// saveFormat, registered for deletion. The document is shown to the user and identified by
        /// documentId.
        /// </summary>
        public AutomationResult MergeAndEditTemporaryDocument(string documentId, string templateFilename, string mergeDataSourceFilename, string caption, int saveFormat)
        {
            const bool useSendTo = false;
            return MergeDocumentAndDoStuff(new Guid(documentId), null, null, templateFilename, mergeDataSourceFilename, caption, useSendTo,
                doc =>
                {
                    var tempFile = Path.GetTempFileName();
                    m_inhibitSave = true;
                    try
                    {
                        doc.SaveAs(tempFile, (Microsoft.Office.Interop.Word.WdSaveFormat)saveFormat);
                    }
                    finally
                    {
                        m_inhibitSave = false;
                    }
                    m_fileDeleter.Register(tempFile);
                    return doc.GetDocInfo();
                });
        }

        /// <summary>
        /// Word's version string, read once through Safe and kept in a static field, so it is
        /// shared by every WordApplication in the process. If the read fails, the field stays null
        /// and the next access tries again.
        /// </summary>
        private string Version
        {
            get
            {
                if (_version == null)
                {
                    Safe(wrdApp => _version = wrdApp.Version);
                }
                return _version;
            }
        }

        /// <summary>
        /// Static cache for Version; null means it has not been read yet.
        /// </summary>
        private static string _version = null;

        /// <summary>
        /// Reads or writes Word's SQLSecurityCheck option for the current user and the current Word
        /// version. Any value other than 0 counts as true. The setter writes 1 or 0. Reading it
        /// calls Version, which may start a Word call through Safe.
        /// </summary>
        private bool SQLSecurityCheck
        {
            get
            {
                var name = string.Format(CultureInfo.InvariantCulture, WordOptionsKeyFormat, Version);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(name))
                {
                    // The stored value is cast to int, so it must be a DWORD; a missing value
                    // gives the default of 1.
                    return ((int)key.GetValue(SqlSecurityCheckName, 1)) != 0;
                }
            }
            set
            {
                var name = string.Format(CultureInfo.InvariantCulture, WordOptionsKeyFormat, Version);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(name, true))
                {
                    key.SetValue(SqlSecurityCheckName, value ? 1 : 0);
                }
            }
        }

        /// <summary>
        /// Opens a merge main document read-only and replaces every merge field with its text. The
        /// document is marked as not a merge document and saved to a new temporary file in
        /// saveFormat. The temporary path is returned, or null when the file was not a merge
        /// document. The call is bounded by Settings.Default.MergeTimeout. The temporary file is
        /// not registered for deletion, so the caller owns it.
        /// </summary>
        public AutomationResult RemoveMerge(string documentFilename, int saveFormat)
        {
            return SafeTimeout(Settings.Default.MergeTimeout, wrdApp =>
            {
                string mergedDocument = null;
                Document doc;
                try
                {
                    // Opened read-only and without InitNewDocument, so Word never brings it to the
                    // front.
                    doc = OpenDocument(documentFilename, wrdApp, true, true);
                }
                catch (COMException)
                {
                    throw;
                }

                // Any main-document type other than wdNotAMergeDocument is handled as a merge
                // document.
                var isMergeDocument = doc.MailMerge.MainDocumentType != WdMailMergeMainDocType.wdNotAMergeDocument;
                if (isMergeDocument)
                {
                    try
                    {
                        // RemoveMergeFields and the type change are done together, so the saved
                        // copy neither shows fields nor asks for a data source.
                        doc.RemoveMergeFields();
                        doc.MailMerge.MainDocumentType = WdMailMergeMainDocType.wdNotAMergeDocument;

                        m_inhibitSave = true;

                        // The temporary file is created only for merge documents, so non-merge
                        // input leaves nothing behind.
                        mergedDocument = Path.GetTempFileName();

                        const bool addToRecentFiles = false;
                        object objfilename = mergedDocument;
                        object objformat = (WdSaveFormat)saveFormat;
                        object objlockComments = Type.Missing;
                        object objpassword = Type.Missing;
                        object objaddToRecentFiles = addToRecentFiles;
                        object objwritePassword = Type.Missing;
                        object objreadOnlyRecommended = Type.Missing;
                        object objembedTrueTypeFonts = Type.Missing;
                        object objsaveNativePictureFormat = Type.Missing;
                        object objsaveFormsData = Type.Missing;
                        object objsaveAsAOCELetter = Type.Missing;
                        object objencoding = Type.Missing;
                        object objinsertLineBreaks = Type.Missing;
                        object objallowSubstitutions = Type.Missing;

                        // Saved with AddToRecentFiles false, so the temporary path does not appear
                        // in Word's recent list.
                        doc.SaveAs(ref objfilename, ref objformat, ref objlockComments, ref objpassword, ref objaddToRecentFiles, ref objwritePassword, ref objreadOnlyRecommended, ref objembedTrueTypeFonts, ref objsaveNativePictureFormat, ref objsaveFormsData,
                            ref objsaveAsAOCELetter, ref objencoding, ref objinsertLineBreaks, ref objallowSubstitutions);
                    }
                    finally
                    {
                        m_inhibitSave = false;
                        // The document is closed in the same finally block, so a failing save
                        // still leaves no open document behind.
                        SilentClose(doc);
                    }
                }
                else
                {
                    SilentClose(doc);
                }
                // Becomes the command's result value: a temporary path or null.
                return mergedDocument;
            });
        }

        /// <summary>
        /// Runs a merge document's mail merge with no UI and saves the merged output to a temporary
        /// file in saveFormat. The temporary path is returned. A merge document with no usable data
        /// source is closed and reported as an error. For a non-merge document the result is null.
        /// The call is bounded by Settings.Default.MergeTimeout.
        /// </summary>
        public AutomationResult EnsureMerged(string documentFilename, int saveFormat)
        {
            return SafeTimeout(Settings.Default.MergeTimeout, wrdApp =>
            {
                string mergedDocument = null;
                
                var doc = OpenDocument(documentFilename, wrdApp, true, true);

                var isMergeDocument = doc.MailMerge.MainDocumentType != WdMailMergeMainDocType.wdNotAMergeDocument;
                if (isMergeDocument)
                {
                    // The merge runs only when the state is neither wdMainDocumentOnly nor
                    // wdNormalDocument, meaning a data source is attached.
                    var needMerge = doc.MailMerge.State != WdMailMergeState.wdMainDocumentOnly
                        && doc.MailMerge.State != WdMailMergeState.wdNormalDocument;
                    if (needMerge)
                    {
                        const bool showMsg = false;
                        object objShowMsg = showMsg;

                        try
                        {
                            // Passing false suppresses Word's merge messages. Execute creates a
                            // new document holding the merge result.
                            doc.MailMerge.Execute(ref objShowMsg);
                        }
                        finally
                        {
                            SilentClose(doc);
                            // After the main document closes, Word's active document is expected
                            // to be the merge result. It is taken from ActiveDocument because
                            // Execute does not return it.
                            doc = wrdApp.ActiveDocument;
                        }

                        // A missing active document means the merge produced nothing; this is
                        // reported with the MergeOperationFailed resource text.
                        if (doc == null)
                        {
                            throw new InvalidOperationException(Resources.MergeOperationFailed);
                        }

                        m_inhibitSave = true;

                        // The flag is raised before the temporary file is created and cleared only
                        // after SaveAs, so the merged output is saved without the before-save
                        // handler stepping in.
                        mergedDocument = Path.GetTempFileName();

                        try
                        {
                            const bool addToRecentFiles = false;
                            object objfilename = mergedDocument;
                            object objformat = (WdSaveFormat)saveFormat;
                            object objlockComments = Type.Missing;
                            object objpassword = Type.Missing;
                            object objaddToRecentFiles = addToRecentFiles;
                            object objwritePassword = Type.Missing;
                            object objreadOnlyRecommended = Type.Missing;
                            object objembedTrueTypeFonts = Type.Missing;
                            object objsaveNativePictureFormat = Type.Missing;
                            object objsaveFormsData = Type.Missing;
                            object objsaveAsAOCELetter = Type.Missing;
                            object objencoding = Type.Missing;
                            object objinsertLineBreaks = Type.Missing;
                            object objallowSubstitutions = Type.Missing;

                            doc.SaveAs(ref objfilename, ref objformat, ref objlockComments, ref objpassword, ref objaddToRecentFiles, ref objwritePassword, ref objreadOnlyRecommended, ref objembedTrueTypeFonts, ref objsaveNativePictureFormat, ref objsaveFormsData,
                                ref objsaveAsAOCELetter, ref objencoding, ref objinsertLineBreaks, ref objallowSubstitutions);
                        }
                        finally
                        {
                            m_inhibitSave = false;
                        }

                        // The merged document is closed after saving; only its temporary file is
                        // left.
                        SilentClose(doc);
                    }
                    else
                    {
                        // A merge main document without an attached data source cannot be merged;
                        // it is closed before the MergeDocumentWithNoDataSource error is thrown.
                        SilentClose(doc);
                        throw new InvalidOperationException(Resources.MergeDocumentWithNoDataSource);
                    }
                }
                
                // null when the input was not a merge document; otherwise the merged temporary
                // file, which the caller must delete.
                return mergedDocument;
            });
        }

        /// <summary>
        /// Opens a file with no conversion or encoding dialogs, an invisible window and no
        /// recent-files entry, optionally read-only. Word's SQLSecurityCheck option is switched off
        /// for the duration of the open. InitNewDocument runs afterwards unless preventDocInit is
        /// true.
        /// </summary>
        private Document OpenDocument(string documentFilename, Application wrdApp, bool preventDocInit, bool openReadOnly)
        {
            // The registry is touched only when the option is currently on, so a user who already
            // has it off sees no change.
            var modifyGlobalSQLSecuirtySetting = this.SQLSecurityCheck;
            if (modifyGlobalSQLSecuirtySetting)
            {
                this.SQLSecurityCheck = false;
            }
            Document doc;
            try
            {

                const bool confirmConversions = false;
                const bool addToRecentFiles = false;
                const bool visible = false;
                const bool noEncodingDialog = true;

                object objdocumentFilename = documentFilename;
                object objconfirmConversions = confirmConversions;
                object objreadOnly = openReadOnly;
                object objaddToRecentFiles = addToRecentFiles;
                object objpasswordDocument = Type.Missing;
                object objpasswordTemplate = Type.Missing;
                object objrevert = Type.Missing;
                object objwritePasswordDocument = Type.Missing;
                object objwritePasswordTemplate = Type.Missing;
                object objformat = Type.Missing;
                object objencoding = Type.Missing;
                object objvisible = visible;
                object objopenAndRepair = Type.Missing;
                object objdocumentDirection = Type.Missing;
                object objnoEncodingDialog = noEncodingDialog;
                object objxmlTransform = Type.Missing;
                // Documents.Open with every optional argument given by reference; Type.Missing
                // lets Word use its defaults for the arguments not named here.
                doc = wrdApp.Documents.Open(ref objdocumentFilename, ref objconfirmConversions, ref objreadOnly,
                                            ref objaddToRecentFiles, ref objpasswordDocument, ref objpasswordTemplate,
                                            ref objrevert, ref objwritePasswordDocument, ref objwritePasswordTemplate, ref objformat,
                                            ref objencoding, ref objvisible, ref objopenAndRepair, ref objdocumentDirection,
                                            ref objnoEncodingDialog, ref objxmlTransform);
            }
            finally
            {
                // Restored in finally, so the option goes back to on even if Open throws.
                if (modifyGlobalSQLSecuirtySetting)
                {
                    this.SQLSecurityCheck = modifyGlobalSQLSecuirtySetting;
                }
            }
            // Callers that only read or convert the file pass true here, so the document is not
            // activated.
            if (!preventDocInit)
            {
                InitNewDocument(doc);
            }
            return doc;
        }

        /// <summary>
        /// Releases Word through m_wordApp.FreeObject; CleanUp does the same.
        /// </summary>
        public AutomationResult ReleaseWord()
        {
            return AutomationResult.FromCommand(() =>
            {
                m_wordApp.FreeObject();
                return null;
            });
        }

        /// <summary>
        /// Standard dispose pattern: managed members are released only on an explicit Dispose, and
        /// the finalizer is then suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// m_wordApp and m_fileDeleter are disposed only when disposing is true, never from the
        /// finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_wordApp.Dispose();
                m_fileDeleter.Dispose();
            }
        }

        /// <summary>
        /// Calls Dispose(false), which releases nothing, since the owned objects may already have
        /// been finalized.
        /// </summary>
        ~WordApplication()
        {
            Dispose(false);
        }

        /// <summary>
        /// Performs a save that OnDocumentBeforeSave or OnDocumentBeforeClose intercepted. For Save
        /// As on a document not routed through SendTo, it shows a Save dialog, detaches the merge
        /// data source and saves under the chosen name and format. Otherwise it saves in place.
        /// DocumentSaved is raised only when a save actually happened, so a cancelled dialog raises
        /// nothing.
        /// </summary>
        private void SaveDocument(Document doc, bool saveAs)
        {
            var hasSaved = false;
            // SendTo documents never get the dialog; they fall through to a plain Save.
            if (saveAs && !doc.GetUseSendTo())
            {
                // The format stored by SetFileFormat is used when present; otherwise the default
                // Word format.
                var saveFormat = doc.GetFileFormat() ?? WdSaveFormat.wdFormatDocumentDefault;
                var isTemplate = saveFormat == WdSaveFormat.wdFormatTemplate;

                // The .dotx extension and a different filter entry are picked when the stored
                // format is a template.
                using (var dialog = new SaveFileDialog
                {
                    AddExtension = true,
                    CheckPathExists = true,
                    DefaultExt = isTemplate ? ".dotx" : ".docx",
                    FileName = doc.FullName,
                    OverwritePrompt = true,
                    Filter = Resources.SaveFilter,
                    FilterIndex = isTemplate ? 2 : 1,
                })
                {
                    var result = DialogResult.None;
                    using (var owner = CreateOwnerForm())
                    {
                        result = dialog.ShowDialog(owner);
                    }
                    // Only an OK result saves; any other dialog result leaves the document
                    // untouched, and hasSaved stays false.
                    if (result == DialogResult.OK)
                    {
                        m_inhibitSave = true;
                        try
                        {
                            // The data source is detached before the new file is written, so the
                            // saved copy does not point at it.
                            doc.RemoveMergeFile();

                            object filename = dialog.FileName;
                            object format = saveFormat;
                            object lockComments = Type.Missing;
                            object password = Type.Missing;
                            object addToRecentFiles = Type.Missing;
                            object writePassword = Type.Missing;
                            object readOnlyRecommended = Type.Missing;
                            object embedTrueTypeFonts = Type.Missing;
                            object saveNativePictureFormat = Type.Missing;
                            object saveFormsData = Type.Missing;
                            object saveAsAoceletter = Type.Missing;
                            object encoding = Type.Missing;
                            object insertLineBreaks = Type.Missing;
                            object allowSubstitutions = Type.Missing;
                            object lineEnding = Type.Missing;
                            object addBiDiMarks = Type.Missing;

                            doc.SaveAs(ref filename, ref format, ref lockComments, ref password,
                                       ref addToRecentFiles, ref writePassword, ref readOnlyRecommended, ref embedTrueTypeFonts,
                                       ref saveNativePictureFormat, ref saveFormsData, ref saveAsAoceletter,
                                       ref encoding, ref insertLineBreaks, ref allowSubstitutions, ref lineEnding,
                                       ref addBiDiMarks);
                        }
                        finally
                        {
                            m_inhibitSave = false;
                        }

                        // Set after the finally block, so an exception from SaveAs skips it and
                        // DocumentSaved is not raised.
                        hasSaved = true;
                    }
                }
            }
            else
            {
                // Plain Save in place, also used for SendTo documents and when no Save As was
                // requested. The save is the code's own, so m_inhibitSave lets it through.
                m_inhibitSave = true;
                try
                {
                    doc.Save();
                }
                finally
                {
                    m_inhibitSave = false;
                }
                hasSaved = true;
            }

            // DocInfo is read only after the save, so the event reports the document's name and
            // location as they are after saving.
            if (hasSaved)
            {
                var docInfo = doc.GetDocInfo();
                DocumentSaved.SafeRaise(docInfo);
            }
        }

        /// <summary>
        /// Makes a one-page PDF that carries imageFilename as the first-page header watermark. An
        /// embedded empty document, written to a temporary file, serves as the template. The result
        /// is pdfSaveFilename.
        /// </summary>
        public AutomationResult PdfExportImage(string pdfSaveFilename, string imageFilename)
        {
            return Safe(wrdApp =>
                {
                    var emptyDoc = Path.GetTempFileName();
                    // The Empty resource bytes are written into the zero-byte temporary file so
                    // Documents.Add can use it as a template.
                    File.WriteAllBytes(emptyDoc, Properties.Resources.Empty);
                    try
                    {
                        //create new empty document in word
                        var doc = wrdApp.Documents.Add(emptyDoc);
                        // Activation happens before the watermark is set.
                        InitNewDocument(doc);
                        //set doucment watermark
                        doc.SetHeaderFooterWatermark(WdHeaderFooterIndex.wdHeaderFooterFirstPage, imageFilename);

                        //save & close document (this type of command never displays document to user)
                        m_inhibitSave = true;
                        try
                        {
                            // Saved as PDF with m_inhibitSave set, so the before-save handler lets
                            // it through.
                            doc.SaveAs(pdfSaveFilename, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatPDF);
                        }
                        finally
                        {
                            m_inhibitSave = false;
                        }
                        SilentClose(doc);

                        return pdfSaveFilename;
                    }
                    finally
                    {
                        // The temporary template is deleted in finally, whether or not the export
                        // succeeded.
                        File.Delete(emptyDoc);
                    }
                });
        }

        /// <summary>
        /// Opens a document read-only, applies the first-page and following-page background images,
        /// and saves the result to a new temporary file in saveFormat. The temporary path is
        /// returned, and the source file is left unchanged.
        /// </summary>
        public AutomationResult AddBGImages(string openDocumentFilename, string firstBGImagePagePath, string nextBGImagePagePath, int saveFormat)
        {
            return Safe(wrdApp =>
            {
                // Opened read-only, so the watermarked copy can only be written under a new name.
                var wrdDoc = OpenDocument(openDocumentFilename, wrdApp, false, true);
                InitNewDocument(wrdDoc);

                wrdDoc.SetWatermark(firstBGImagePagePath, nextBGImagePagePath);

                //save & close document (this type of command never displays document to user)
                m_inhibitSave = true;
                // The temporary name is created after m_inhibitSave is raised but before the try
                // block; if GetTempFileName throws, the flag is not cleared here.
                string tempFilename = Path.GetTempFileName();
                try
                {
                    const bool addToRecentFiles = false;
                    object objfilename = tempFilename;
                    object objformat = (WdSaveFormat)saveFormat;
                    object objlockComments = Type.Missing;
                    object objpassword = Type.Missing;
                    object objaddToRecentFiles = addToRecentFiles;
                    object objwritePassword = Type.Missing;
                    object objreadOnlyRecommended = Type.Missing;
                    object objembedTrueTypeFonts = Type.Missing;
                    object objsaveNativePictureFormat = Type.Missing;
                    object objsaveFormsData = Type.Missing;
                    object objsaveAsAOCELetter = Type.Missing;
                    object objencoding = Type.Missing;
                    object objinsertLineBreaks = Type.Missing;
                    object objallowSubstitutions = Type.Missing;

                    wrdDoc.SaveAs(ref objfilename, ref objformat, ref objlockComments, ref objpassword, ref objaddToRecentFiles, ref objwritePassword, ref objreadOnlyRecommended, ref objembedTrueTypeFonts, ref objsaveNativePictureFormat, ref objsaveFormsData,
                        ref objsaveAsAOCELetter, ref objencoding, ref objinsertLineBreaks, ref objallowSubstitutions);
                }
                finally
                {
                    m_inhibitSave = false;
                }
                SilentClose(wrdDoc);
                // The temporary file is not registered for deletion, so the caller owns it.
                return tempFilename;
            });
        }

        /// <summary>
        /// Opens a document read-only and returns the distinct names of its MERGEFIELD fields, in
        /// the order first found, as a StringEnumerator. The document is then closed silently.
        /// </summary>
        public AutomationResult GetMergeFields(string openDocumentFilename)
        {
            return Safe(wrdApp =>
            {
                var wrdDoc = OpenDocument(openDocumentFilename, wrdApp, false, true);
                InitNewDocument(wrdDoc);

                // Only fields of type wdFieldMergeField are kept, and their raw code text is read.
                var codeFields =
                    wrdDoc.MailMerge.Fields
                          .OfType<MailMergeField>()
                          .Where(x => x.Type == WdFieldType.wdFieldMergeField)
                          .Select(x => x.Code.Text)
                          .ToArray();

                // The name is taken from the regex's "name" group; for example " MERGEFIELD
                // ClientNo " yields "ClientNo". Distinct then drops repeated fields.
                var mergeFieldNames =
                    codeFields
                        .Select(x => _fieldName.Match(x).Groups["name"].Value)
                        .Distinct()
                        .ToArray();

                SilentClose(wrdDoc);

                return new StringEnumerator(mergeFieldNames);
            });
        }

        /// <summary>
        /// Matches either " MERGEFIELD" followed by a name made of word characters, or a double
        /// quote followed by everything up to the next quote. A quoted name with spaces, such as
        /// "Client Name", therefore comes through whole. ExplicitCapture keeps only the named
        /// group.
        /// </summary>
        private static readonly Regex _fieldName = new Regex(
            @"\sMERGEFIELD\s+(?'name'(\w+))|(\""(?'name'[^\""]+))",
            RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.CultureInvariant);

        /// <summary>
        /// Handler with the signature of Word's document before-save event. It lets the save
        /// through untouched when a mutex named savingSendTo exists, when another handler already
        /// cancelled it, when m_inhibitSave is set, or when the document uses SendTo. Otherwise it
        /// cancels Word's own save and runs SaveDocument through Safe instead.
        /// </summary>
        void OnDocumentBeforeSave(Document Doc, ref bool SaveAsUI, ref bool Cancel)
        {
            try
            {
                // Only the existence of the named mutex matters; when it exists, the Save As
                // dialog is suppressed and no further checks run.
                Mutex.OpenExisting("savingSendTo").Dispose();
                SaveAsUI = false;
                return;
            }
            catch (WaitHandleCannotBeOpenedException) { }

            // A save that another handler has already cancelled is not taken over.
            if (Cancel)
            {
                return; //other handlers already decided to do it another way
            }

            try
            {
                // Documents going through SendTo always keep Word's normal save.
                if (!m_inhibitSave && !Doc.GetUseSendTo()) //only interupt if it doesn't go through SendTo dialog
                {
                    // Word's save is cancelled first, then SaveDocument performs it with this
                    // code's dialog and events.
                    Cancel = true;
                    // SaveAsUI is a ref parameter, which a lambda cannot capture, so it is copied
                    // to a local first.
                    var sau = SaveAsUI;
                    Safe(app =>
                        {
                            SaveDocument(Doc, sau);
                            return null;
                        });
                }
            }
            finally
            {
                // The flag is cleared after every save event, so one raised m_inhibitSave covers
                // only one save.
                m_inhibitSave = false;
            }
        }
        /// <summary>
        /// Raised by SaveDocument with the saved document's DocInfo once a save has actually
        /// happened.
        /// </summary>
        public event DocInfoEventHandler DocumentSaved;
        /// <summary>
        /// Handler with the signature of Word's document before-print event. It raises
        /// DocumentBeforePrint with the document's DocInfo and never cancels the print.
        /// </summary>
        void OnDocumentBeforePrint(Document Doc, ref bool Cancel)
        {
            Safe(app =>
            {
                var docInfo = Doc.GetDocInfo();
                DocumentBeforePrint.SafeRaise(docInfo);
                return null;
            });
        }
        /// <summary>
        /// Raised before Word prints a document, carrying that document's DocInfo.
        /// </summary>
        public event DocInfoEventHandler DocumentBeforePrint;
        /// <summary>
        /// Handler with the signature of Word's document before-close event. For an unsaved
        /// document it asks the user whether to save, and when the user answers it raises
        /// DocumentBeforeClose and closes the document itself after cancelling Word's close. A
        /// saved document, or one closed while m_inhibitSave is set, only raises the event and lets
        /// Word close it.
        /// </summary>
        void OnDocumentBeforeClose(Document Doc, ref bool Cancel)
        {
            var doCancel = false;
            var closeDocument = false;
            Safe(app =>
            {
                try
                {
                    // Documents closed by SilentClose have m_inhibitSave set, so they never get
                    // the prompt.
                    if (!Doc.Saved && !m_inhibitSave)
                    {
                        var dialogResult = DialogResult.None;
                        using (var owner = CreateOwnerForm())
                        {
                            dialogResult = AskSave.ShowDialog(owner, Doc.Name);
                        }
                        // Once the prompt has been shown, Word's close is cancelled in every case:
                        // after Yes or No this code closes the document itself, and any other
                        // answer keeps it open.
                        doCancel = true;
                        switch (dialogResult)
                        {
                            // The flag is set before saving so the close that follows is silent. A
                            // save with no existing file name goes through Save As.
                            case DialogResult.Yes:
                                m_inhibitSave = true;
                                SaveDocument(Doc, string.IsNullOrEmpty(Doc.FullName));
                                break;
                            // No discards the changes: the flag makes the following SilentClose
                            // skip the prompt.
                            case DialogResult.No:
                                m_inhibitSave = true;
                                break;
                            default:
                                // Any other answer, such as Cancel, returns early with doCancel
                                // already true, so the document stays open and no event is raised.
                                return null; // no action
                        }
                        var docInfo = Doc.GetDocInfo();
                        // Set before the event is raised, so the document is still closed even if
                        // a listener throws.
                        closeDocument = true;
                        DocumentBeforeClose.SafeRaise(docInfo);
                    }
                    else
                    {
                        // Documents with nothing to save, or closed by the code itself, only
                        // report the close; Word completes it.
                        var docInfo = Doc.GetDocInfo();
                        DocumentBeforeClose.SafeRaise(docInfo);
                    }
                }
                catch (COMException ex)
                {
                    // A COMException with this one error code is ignored, so the handler finishes
                    // normally; any other COM error is rethrown inside Safe.
                    if (ex.ErrorCode != unchecked((int)0x800A1066))
                    {
                        throw;
                    }
                }
                return null;
            });
            // The close happens outside Safe, after the event, through SilentClose, which also
            // clears m_inhibitSave again.
            if (closeDocument)
            {
                SilentClose(Doc);
            }
            // Cancels Word's own close, because the document has either been closed above or is
            // meant to stay open.
            if (doCancel)
            {
                Cancel = true;
            }
        }
        /// <summary>
        /// Raised with the closing document's DocInfo; Await listens to it to find out when its
        /// document is gone.
        /// </summary>
        public event DocInfoEventHandler DocumentBeforeClose;

        // privates

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private static Form CreateOwnerForm()
        {
            // Builds a 1x1 borderless, topmost form positioned at the virtual screen's width and
            // height, pushes it to the foreground, and returns it to be used as a dialog owner.
            // Dialogs shown with it open in front of Word. The caller disposes it, as every use
            // here does with using.
            var owner = new Form
            {
                Width = 1,
                Height = 1,
                Location = Point.Empty + SystemInformation.VirtualScreen.Size,
                ShowInTaskbar = false,
                ShowIcon = false,
                StartPosition = FormStartPosition.Manual,
                WindowState = FormWindowState.Normal,
                FormBorderStyle = FormBorderStyle.None,
                Text = string.Empty,
                ControlBox = false,
                MaximizeBox = false,
                MinimizeBox = false,
                TopMost = true,
                TopLevel = true,
            };
            // Show, Focus, BringToFront and ForceForegroundWindow are all called, so the form
            // holds the foreground before any dialog is opened over it.
            owner.Show();
            owner.Focus();
            owner.BringToFront();
            IWin32WindowExtensions.ForceForegroundWindow(owner);
            return owner;
        }

        /// <summary>
        /// Runs func against the Word Application through m_wordApp.Safe and wraps the call with
        /// AutomationResult.FromCommand. Whatever func returns becomes the command's result.
        /// </summary>
        private AutomationResult Safe(Func<Application, object> func)
        {
            return AutomationResult.FromCommand(() => m_wordApp.Safe(func));
        }

        /// <summary>
        /// Same as Safe, but passes a time limit to m_wordApp.Safe; used by the merge-only commands
        /// with Settings.Default.MergeTimeout.
        /// </summary>
        private AutomationResult SafeTimeout(TimeSpan timeout, Func<Application, object> func)
        {
            return AutomationResult.FromCommand(() => m_wordApp.Safe(timeout, func));
        }

        /// <summary>
        /// Shared path for the merge commands. It creates a document from the template, runs the
        /// merge without UI and continues with the merged result. That result is tagged with the
        /// id, caption, SendTo flag and client/matter numbers before command runs on it. The
        /// document is activated afterwards, and the template and data source are registered for
        /// deletion. command's return value becomes the result.
        /// </summary>
        private AutomationResult MergeDocumentAndDoStuff(Guid documentId, string clientId, string matterId, string templateFilename, string mergeDataSourceFilename, string caption, bool useSendTo, Func<Document, object> command)
        {
            // With no data source there is nothing to merge, so the template file itself is opened
            // as the document instead.
            if (string.IsNullOrEmpty(mergeDataSourceFilename))
            {
                return OpenDocumentAndDoStuff(documentId, clientId, matterId, templateFilename, caption, useSendTo,
                                              command);
            }
            return Safe(wrdApp =>
            {
                // create document and perform merge (without any ui)
                var doc = wrdApp.Documents.Add(templateFilename);
                // The new document is activated before the data source is attached.
                InitNewDocument(doc);
                // The merge runs only if SetMergeFile attached the data source. Otherwise the
                // unmerged document continues through the same steps.
                if (doc.SetMergeFile(mergeDataSourceFilename))
                {
                    object msg = Type.Missing;
                    doc.MailMerge.Execute(ref msg);

                    //close the document (because we didn't want it shown to user during template merge)
                    var newDoc = wrdApp.ActiveDocument; //WdEventSink will generate a new instance on DocumentChange
                    // The merged document was captured from ActiveDocument before the main
                    // document is closed, because after closing, the active document could no
                    // longer be relied on. The existing comments describe the intent.
                    SilentClose(doc);
                    //... now reopen new instance to display (as we know the WdEventSink is registered)
                    wrdApp.Visible = true;
                    // From here on, doc is the merged document; a null ActiveDocument is treated
                    // as a failed merge.
                    doc = newDoc;
                    if (doc == null)
                    {
                        throw new InvalidOperationException();
                    }
                }
                // The id and caption are set on the document the user will see, which is the merge
                // result when a merge ran.
                doc.SetDocumentId(documentId, caption, useSendTo);
                doc.SetClientMatterId(clientId, matterId);

                object userData = null;
                if (command != null)
                {
                    // command may save, print or close the document; commands that close it return
                    // null.
                    userData = command(doc);
                }
                doc.Activate(caption);

                // Both inputs are registered even though the merge output lives on in its own
                // document or file.
                m_fileDeleter.Register(templateFilename);
                m_fileDeleter.Register(mergeDataSourceFilename);

                return userData;
            });
        }
        /// <summary>
        /// Like MergeDocumentAndDoStuff, but the data source is only attached and no merge runs, so
        /// the document keeps its fields. Only the template is registered for deletion afterwards.
        /// </summary>
        private AutomationResult CreateDocumentAndDoStuff(Guid documentId, string clientId, string matterId, string templateFilename, string mergeDataSourceFilename, string caption, bool useSendTo, Func<Document, object> command)
        {
            if (string.IsNullOrEmpty(mergeDataSourceFilename))
            {
                return OpenDocumentAndDoStuff(documentId, clientId, matterId, templateFilename, caption, useSendTo,
                                              command);
            }
            return Safe(wrdApp =>
            {
                // create document without any ui
                var doc = wrdApp.Documents.Add(templateFilename);
                InitNewDocument(doc);
                // SetMergeFile's result is ignored here; the document is used either way.
                doc.SetMergeFile(mergeDataSourceFilename);
                doc.SetDocumentId(documentId, caption, useSendTo);
                doc.SetClientMatterId(clientId, matterId);

                object userData = null;
                if (command != null)
                {
                    userData = command(doc);
                }
                doc.Activate(caption);

                // The data source stays attached to the document, so only the template is given to
                // m_fileDeleter.
                m_fileDeleter.Register(templateFilename);
                return userData;
            });
        }

        /// <summary>
        /// Fallback when there is no data source: opens templateFilename itself as a writable
        /// document through OpenDocument. It then sets the id, caption and client/matter numbers,
        /// runs command, activates the document and registers the file for deletion.
        /// </summary>
        private AutomationResult OpenDocumentAndDoStuff(Guid documentId, string clientId, string matterId, string templateFilename, string caption, bool useSendTo, Func<Document, object> command)
        {
            return Safe(wrdApp =>
            {
                // The template file is opened directly rather than used as the base for a new
                // document, so later saves can target that same file.
                var doc = OpenDocument(templateFilename, wrdApp, false, false);
                doc.SetDocumentId(documentId, caption, useSendTo);
                doc.SetClientMatterId(clientId, matterId);

                object userData = null;
                if (command != null)
                {
                    userData = command(doc);
                }
                doc.Activate(caption);

                m_fileDeleter.Register(templateFilename);
                return userData;
            });
        }
    }
}
