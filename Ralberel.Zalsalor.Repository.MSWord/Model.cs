/*
 * Saves the active Word document to a client matter and can reopen it afterwards. SaveToMatter
 * works out a file title with an extension, then hands the document to Process.Save along with
 * SaveFile as the callback. SaveFile finishes any merge and saves a temporary copy under a named
 * mutex. It then closes the documents, uploads the copy with progress, and deletes it. SaveFile
 * records the upload destination in m_destinationUrl, which SaveToMatter reads after Process.Save
 * returns to decide whether to reopen the stored document.
 */
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Ralberel.Zalsalor.WordAutomation;
using Microsoft.Office.Interop.Word;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Ralberel.Zalsalor.WordAutomation.Extensions;

namespace Ralberel.Zalsalor.Repository.MSWord
{
    internal class Model
    {
        private string m_fullName;
        private string m_destinationUrl;

        public void SaveToMatter(DocInfo docInfo, IWin32Window owner, Word.Document document)
        {
            var title = document.GetTitle();
            // An empty or whitespace-only title falls back to the document's name.
            if (String.IsNullOrEmpty(title) || title.Trim().Length == 0)
            {
                title = document.Name;
            }

            // The title always ends with an extension. If the title has none, the document's
            // extension or Word's default format is added.
            if (String.IsNullOrEmpty(Path.GetExtension(title)))
            {
                title += GetExtension(document);
            }

            var clientId = docInfo.ClientId;
            var matterId = docInfo.MatterId;
            var app = document.Application;

            // This is cleared before each save so that only a destination recorded by SaveFile
            // during this call can trigger the reopen below.
            m_destinationUrl = null;

            // A single grouping pairs the document, which SaveFile later receives as its state,
            // with file data built from the title and the document ID.
            Process.Save(owner, new[] { new Grouping<Document, FileData>(document, new[] { FileData.FromDocInfo(title, docInfo.ID) }) }, SaveFile, ref clientId, ref matterId);

            if (Properties.Settings.Default.OpenAfterSave && (m_destinationUrl != null))
            {
                object filename = m_destinationUrl;
                object confirmConversions = Missing.Value;
                object readOnly = Missing.Value;
                object addToRecentFiles = Missing.Value;
                object passwordDocument = Missing.Value;
                object passwordTemplate = Missing.Value;
                object revert = Missing.Value;
                object writePasswordDocument = Missing.Value;
                object writePasswordTemplate = Missing.Value;
                object format = Missing.Value;
                object encoding = Missing.Value;
                object visible = Missing.Value;
                object openAndRepair = Missing.Value;
                object documentDirection = Missing.Value;
                object noEncodingDialog = Missing.Value;
                object xmlTransform = Missing.Value;

                // Word's interop Open takes every optional argument by ref. Missing.Value tells
                // Word to use its default for each one.
                app.Documents.Open(ref filename,
                    ref confirmConversions,
                    ref readOnly,
                    ref addToRecentFiles,
                    ref passwordDocument,
                    ref passwordTemplate,
                    ref revert,
                    ref writePasswordDocument,
                    ref writePasswordTemplate,
                    ref format,
                    ref encoding,
                    ref visible,
                    ref openAndRepair,
                    ref documentDirection,
                    ref noEncodingDialog,
                    ref xmlTransform);
            }
        }

        static string GetExtension(Document doc)
        {
            // Worked example: a name of "Document1" has no extension, so Word's DefaultSaveFormat
            // is used. A value of "Doc" becomes ".doc", and a blank value becomes ".docx".
            string ext = Path.GetExtension(doc.Name);
            if (ext.Length == 0)
            {
                var app = doc.Application;
                ext = app.DefaultSaveFormat;
                if (String.IsNullOrEmpty(ext.Trim()))
                {
                    ext = ".docx";
                }
                else
                {
                    ext = '.' + ext.ToLowerInvariant();
                }
            }

            return ext;
        }

        private void SaveFile(string refCountName, object state, string fileName, string description, Uri destinationUrl, Action<int> progress)
        {
            Log.Info("SaveFile begin");
            try
            {
                string tempName = null;
                var document = (Document)state;
                object missing = Missing.Value;

                // The title and the cleanup steps below are applied to the merge result, not to
                // the document that was passed in.
                var mergedDocument = document.CompleteMerge();

                SetTitle(mergedDocument, description);

                // The destination is recorded before saving, so SaveToMatter can reopen it once
                // Process.Save returns.
                m_destinationUrl = destinationUrl.ToString();

                // GetTempFileName creates an empty file, which SaveAs then overwrites. When the
                // document reports no file format, Word's default document format is used.
                tempName = Path.GetTempFileName();
                object fileName2 = tempName;
                object format = mergedDocument.GetFileFormat() ?? WdSaveFormat.wdFormatDocumentDefault;

                mergedDocument.ClearCustomProperties();
                mergedDocument.RemoveMergeFile();
                // The NoSaveAs flag is raised only while SaveAs runs. The finally block lowers it
                // even when saving throws.
                Globals.ThisAddIn.NoSaveAs = true;
                try
                {
                    using (var mutex = new Mutex(false, "savingSendTo"))
                    {
                        // Another save that holds the mutex is waited for.
                        mutex.WaitOne();
                        try
                        {
                            Log.Info("Saving temp document begin " + fileName2);

                            mergedDocument.SaveAs(ref fileName2,
                                ref format,
                                ref missing, ref missing, ref missing, ref missing, ref missing,
                                ref missing, ref missing, ref missing, ref missing, ref missing,
                                ref missing, ref missing, ref missing, ref missing);

                            Log.Info("Saving temp document end");
                        }
                        finally
                        {
                            mutex.ReleaseMutex();
                        }
                    }
                }
                catch (System.Runtime.InteropServices.COMException cx)
                {
                    // Only a COM error with exactly this code is ignored and the save goes on.
                    // Every other COM error is rethrown.
                    if (cx.ErrorCode != unchecked((int)0x800A1066))
                        throw;
                }
                finally
                {
                    Globals.ThisAddIn.NoSaveAs = false;
                }
                Log.Info("Closing document");
                // The merged document is closed without saving only when the document merges to a
                // separate document. The block after it always closes the original without saving.
                if (document.GetMergeToDoc())
                {
                    object saveChanges = false;
                    object originalFormat2 = Missing.Value;
                    object routeDocument2 = Missing.Value;
                    mergedDocument.Close(ref saveChanges,
                                  ref originalFormat2,
                                  ref routeDocument2);
                }
                {
                    object saveChanges = false;
                    object originalFormat2 = Missing.Value;
                    object routeDocument2 = Missing.Value;
                    document.Close(ref saveChanges,
                                  ref originalFormat2,
                                  ref routeDocument2);
                }
                // Waits 250 ms after closing the documents before the temporary file is read for
                // upload.
                Thread.Sleep(250);
                Log.Info("Uploading to " + destinationUrl);
                Process.Upload(tempName, destinationUrl, progress);
                Log.Info("Deleting temp file");
                // A failed delete is ignored, so a finished upload is never reported as failed.
                try
                {
                    File.Delete(tempName);
                }
                catch
                {
                }

                m_fullName = tempName;
                Log.Info("SaveFile end");
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown so that Process.Save still sees the failure.
                Log.Error(ex);
                throw;
            }
        }

        void SetTitle(Document document, string title)
        {
            // The title is written only when the property collection casts and has a "Title"
            // entry. Otherwise nothing changes.
            var props = document.BuiltInDocumentProperties as Microsoft.Office.Core.DocumentProperties;
            if (props != null)
            {
                var titleProp = props["Title"];
                if (titleProp != null)
                {
                    titleProp.Value = title;
                }
            }
        }
    }
}
