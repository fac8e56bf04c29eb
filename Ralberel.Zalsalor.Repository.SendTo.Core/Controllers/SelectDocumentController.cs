/*
 * Lets the user pick documents of a matter in a modal dialog and turns them into
 * RalberelAttachment objects, which collect in Attachments. The document list comes from
 * DocumentExportService, cached on first load and uncached when the view asks for all documents.
 * After OK, each chosen document is copied into the temp folder under its title. Mapped network
 * drives are swapped for their share path, and non-file links are downloaded. A BackgroundWorker
 * shows a WaitWindow on its own thread while files are converted to PDF, or between
 * BeginDataSourceUpdate and EndDataSourceUpdate. The waitwindow field is set and cleared by that
 * worker and read by the caller's thread. _attachments is not cleared here, so attachments from
 * repeated dialogs add up in one list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.DocumentExport;
using Ralberel.Zalsalor.Repository.SendTo.Core.Services;
using Ralberel.Zalsalor.Repository.SendTo.Core.Converters;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using BusinessLayer;
using CommonClasses;
using System.Management;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Controllers
{
    public class SelectDocumentController
    {
        private ISelectDocumentView m_view;

        /// <summary>
        /// Contains the RalberelAttachment objects that are found when attach documents is called
        /// </summary>
        public List<RalberelAttachment> Attachments
        {
            // Returns the live list, not a copy, so a caller changing it also changes the list
            // that GenerateFileLocalCopy checks for name clashes.
            get
            {
                return _attachments;
            }
        }

        /// <summary>
        /// A event triggered when the Wait Window must be updated
        /// </summary>
        private event EventHandler<OnUpdateWaitWindowsProgressEventArgs> OnUpdateMessage;

        /// <summary>
        /// The actual wait window that is continuously updated
        /// </summary>
        private WaitWindow waitwindow;

        /// <summary>
        /// Fetch document list from NAV
        /// </summary>
        List<DocumentDocument> DataSource(string matterNo, bool UseCache)
        {
            // A new service is made on each call, so a cached and an uncached load do not share a
            // service object.
            DocumentExportService service = new DocumentExportService();
            DocumentDevelopments developments = new DocumentDevelopments();
            // The developments object is filled by reference but not used after this call.
            List<DocumentDocument> documents = service.getDocumentList(matterNo, UseCache, ref developments);
            // A null result becomes an empty list, so the view's data source is never set to null.
            if (documents == null) documents = new List<DocumentDocument>();
            return documents;
        }

        /// <summary>
        /// Passed to GenerateUIAttachmentObject for each attachment built after the dialog closes
        /// with OK.
        /// </summary>
        bool allowattachmentrename;
        public bool AllowAttachmentRename
        {
            get { return allowattachmentrename; }
            set { allowattachmentrename = value; }
        }

        /// <summary>
        /// One worker is reused by every ShowWaitWindow call, and the wait window's dialog loop
        /// runs on its thread.
        /// </summary>
        private volatile BackgroundWorker bgWaitWindow = new BackgroundWorker();

        public SelectDocumentController()
        {
            
        }

        public SelectDocumentController(ISelectDocumentView view)
        {
            m_view = view;
        }

        private List<RalberelAttachment> _attachments = new List<RalberelAttachment>();

        /// <summary>
        /// Office2013 is the default only until ShowDialog stores the caller's version, which is
        /// then passed to SelectDocumentView.
        /// </summary>
        private OfficeVersions _current_office_version = OfficeVersions.Office2013;

        public DialogResult ShowDialog(string matterNo, IWin32Window owner, OfficeVersions OfficeVersion)
        {
            _current_office_version = OfficeVersion;
            // instantiate SelectDocumentView
            using (SelectDocumentView selectDocumentView = new SelectDocumentView(matterNo, _current_office_version))
            {
                // The first load uses the cache; the OnShowAllDocuments handler below reloads the
                // list with the cache bypassed.
                selectDocumentView.DocumentDataSource = DataSource(matterNo, true);

                // add SelectDocumentView to form container
                using (ContainerForm containerForm = new ContainerForm(selectDocumentView))
                {
                    containerForm.Width = 1160;
                    containerForm.Height = 362;
                    containerForm.Text = "Dokument fra sag " + matterNo;

                    // Clicking a file icon opens the file unless its type is blocked, and a
                    // convert request runs the PDF conversion behind the wait window.
                    selectDocumentView.ClickFileIcon += new EventHandler<EventArgs<string>>(selectDocumentView_ClickFileIcon);
                    selectDocumentView.OnFileConvert += new EventHandler<ListFileConverterEventArgs>(selectDocumentView_ConvertFiles);
                    selectDocumentView.OnShowAllDocuments += (o, e) =>
                    {
                        selectDocumentView.DocumentDataSource = DataSource(matterNo, false);
                    };

                    containerForm.StartPosition = FormStartPosition.CenterParent;

                    // Once a file is selected, the title shows that file's name and replaces the
                    // matter title set above.
                    selectDocumentView.OnSelectedFileChanged += (o, e) =>
                    {
                        containerForm.Text = Properties.Resources.CurrentDocumentTxt + System.IO.Path.GetFileName(e.FileName);
                    };

                    DialogResult result = containerForm.ShowDialog(owner);
                    // Attachments are built only after OK; any other result returns with
                    // Attachments unchanged.
                    if (result == DialogResult.OK)
                    {
                        // An exception stops the remaining rows and only shows its message, but
                        // attachments added before it stay in the list.
                        try
                        {
                            Stopwatch sw = new Stopwatch();
                            Stopwatch sw1 = new Stopwatch();
                            sw1.Start();
                            if (selectDocumentView.AttachmentViewState == SelectDocumentView.AttachemntViewState.TreeView)
                            {
                                #region treeview-attachements
                                // A row counts as selected only when its checkbox value is the
                                // boolean true; a null or non-boolean value leaves it out.
                                var itr = from p in (selectDocumentView.TreeView as AdvancedDataGridView.TreeGridView).Rows.Cast<DataGridViewRow>()
                                          where p.Cells["TreeGridViewColumnSelected"].Value as bool? == true
                                          select p;

                                foreach (DataGridViewRow row in itr)
                                {
                                    #region check-exist-create-local-copy

                                    if (row != null)
                                    {
                                        // Rows without a link are skipped silently, so a selected
                                        // entry with no file adds no attachment and shows no
                                        // message.
                                        if (row.Cells["colLink"].Value == null ||
                                            row.Cells["colLink"].Value.ToString() == string.Empty ||
                                            !(bool)row.Cells["TreeGridViewColumnSelected"].Value)
                                        {
                                            //If doc colLink is empty skip it and go on with the selected documents
                                            continue;
                                        }

                                        string file = row.Cells["colLink"].Value.ToString();

                                        // if filename has another name than the one in doccollection copy to a new name from temp
                                        string TempFileName = string.Empty;
                                        // Example: link "Z:\docs\A12.docx" with title "Contract"
                                        // gives the temp name "Contract.docx"; a link whose name
                                        // without extension already equals the title keeps its own
                                        // file name.
                                        if (System.IO.Path.GetFileNameWithoutExtension(file) != row.Cells["colTitle"].Value.ToString())
                                        {
                                            string newname = row.Cells["colTitle"].Value.ToString() + System.IO.Path.GetExtension(row.Cells["colLink"].Value.ToString());
                                            // GetTempPath already ends in a backslash, so the
                                            // extra separator doubles it and the Replace folds the
                                            // pair back into one.
                                            TempFileName = (System.IO.Path.GetTempPath() + "\\" + newname).Replace("\\\\", "\\");
                                        }
                                        else
                                        {
                                            TempFileName = (System.IO.Path.GetTempPath() + "\\" +
                                                System.IO.Path.GetFileName(row.Cells["colLink"].Value.ToString())).Replace("\\\\", "\\");
                                        }

                                        // A link that already points at the computed temp path is
                                        // used as it is, with no copy.
                                        if (file != TempFileName)
                                        {
                                            // The result may be a renamed copy, such as one with a
                                            // "_1" suffix, or empty when the copy or download
                                            // failed.
                                            TempFileName = GenerateFileLocalCopy(file, TempFileName);
                                        }
                                        #endregion

                                        // An empty path means the document could not be fetched;
                                        // the user is told by title and the loop moves on.
                                        if (TempFileName == string.Empty)
                                        {
                                            MessageBox.Show(string.Format("Dokumentet {0} kunne ikke hentes", row.Cells["colTitle"].Value));
                                            continue;
                                        }

                                        // sw times each single attachment and is reset after
                                        // logging, while sw1 times the whole pass.
                                        sw.Start();
                                        RalberelAttachment attachment = new RalberelAttachment();
                                        attachment.Caption = row.Cells["colTitle"].Value.ToString();
                                        attachment.FileNameUri = TempFileName;
                                        attachment.FromOutlook = false;
                                        attachment.GenerateUIAttachmentObject(allowattachmentrename);

                                        _attachments.Add(attachment);
                                        sw.Stop();
                                        Log.Debug(string.Format("Added new Ralberel attachment in {0} milliseconds", sw.ElapsedMilliseconds));
                                        sw.Reset();

                                    }

                                }
                                #endregion
                            }
                            else if (selectDocumentView.AttachmentViewState == SelectDocumentView.AttachemntViewState.TableView)
                            {

                                #region tableview-attachements
                                // In table view every row that has a file name is attached; no
                                // selection flag is checked in this loop.
                                foreach (DynamicsDocumentTableView row in selectDocumentView.TableViewDataSource)
                                {
                                    #region check-exist-create-local-copy

                                    if (row != null)
                                    {
                                        if (row.FullFileName == null || row.FullFileName == string.Empty)
                                        {
                                            //If the document has no file skip it and go on with the documents
                                            continue;
                                        }

                                        string file = row.FullFileName;

                                        // if filename has another name than the one in doccollection copy to a new name from temp
                                        string TempFileName = string.Empty;
                                        if (System.IO.Path.GetFileNameWithoutExtension(file) != row.Title)
                                        {
                                            string newname = row.Title + System.IO.Path.GetExtension(row.FullFileName);
                                            TempFileName = (System.IO.Path.GetTempPath() + "\\" + newname).Replace("\\\\", "\\");
                                        }
                                        else
                                        {
                                            TempFileName = (System.IO.Path.GetTempPath() + "\\" +
                                                System.IO.Path.GetFileName(row.FullFileName)).Replace("\\\\", "\\");
                                        }


                                        // Before copying, a mapped drive root is swapped for its
                                        // share path. A UNC root matches no drive name, so such
                                        // paths stay unchanged.
                                        if (file != TempFileName)
                                        {
                                            //This is to handle files from UNCPath in case user was not logged Into NAV. cached or not,
                                            // by replacing Unknown Remote share name into document URL.
                                            string drive = System.IO.Path.GetPathRoot(file);
                                            string findUnc = FindUNCPaths(drive);
                                            if (findUnc != string.Empty)
                                                file = file.Replace(drive, findUnc);

                                            TempFileName = GenerateFileLocalCopy(file, TempFileName);
                                        }
                                        #endregion

                                        if (TempFileName == string.Empty)
                                        {
                                            MessageBox.Show(string.Format("Dokumentet {0} kunne ikke hentes", row.Title));
                                            continue;
                                        }

                                        sw.Start();
                                        RalberelAttachment attachment = new RalberelAttachment();
                                        attachment.FileNameUri = TempFileName;
                                        attachment.Caption = row.Title;
                                        attachment.FromOutlook = false;
                                        attachment.GenerateUIAttachmentObject(allowattachmentrename);

                                        _attachments.Add(attachment);
                                        sw.Stop();
                                        Log.Debug(string.Format("Added new Ralberel attachment in {0} milliseconds", sw.ElapsedMilliseconds));
                                        sw.Reset();

                                    }

                                }
                                #endregion
                            }
                            // sw1 covers everything from the start of the OK handling up to this
                            // point.
                            sw1.Stop();
                            Log.Debug(string.Format("Select Document Dialog closed in  {0} milliseconds", sw1.ElapsedMilliseconds));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// Returns the local path to use for the attachment, or an empty string on any failure. A
        /// relative path makes the Uri constructor throw, which is caught here and also gives an
        /// empty string.
        /// </summary>
        private string GenerateFileLocalCopy(string oldName, string newName)
        {
            try
            {
                //Check if path contains UNC

                System.Uri file = new Uri(oldName);

                // Non-file URIs such as http(s) links are downloaded straight to newName, with
                // none of the duplicate renaming below.
                if (!file.IsFile)
                {
                    // This means it's not local file it is maybe URL like https or http.
                    if (RalberelPDFFileHelpers.DownloadFileToTemp(oldName, newName))
                        return newName;
                    return string.Empty;
                }
                else
                {
                    // The drive root, for example "Z:\", is replaced by the share path when it is
                    // a mapped network drive.
                    string drive = System.IO.Path.GetPathRoot(oldName);
                    string findUnc = FindUNCPaths(drive);
                    if (findUnc != string.Empty)
                        oldName = oldName.Replace(drive, findUnc);

                    string name = newName;
                    //Check if file doesn't exist in the list of RalberelAttachments.
                    if (_attachments.Find(p => p.FileNameUri == newName) != null)
                    {
                        //file exist - means document name in DOC list is probably in in two cases
                        //change newname by appending counter to newname
                        string part = System.IO.Path.GetFileNameWithoutExtension(newName);

                        // The suffix counts the existing attachments whose name contains this base
                        // name. Example: with "Contract.docx" attached, c is 1 and the copy is
                        // "Contract_1.docx". A third copy finds "Contract" and "Contract_1", so c
                        // is 2 and the name is "Contract_2.docx".
                        int c = _attachments.FindAll(p => System.IO.Path.GetFileNameWithoutExtension(p.FileNameUri).Contains(part)).Count;
                        name = System.IO.Path.GetDirectoryName(newName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(newName) + "_" + c.ToString() + System.IO.Path.GetExtension(newName);


                    }

                    // The copy overwrites any temp file of the same name left from an earlier run.
                    System.IO.File.Copy(oldName, name, true);
                    return name;
                }
            }
            catch (Exception ex)
            {
                // Both the source and the exception are logged, then execution falls through to
                // the empty result.
                Log.Error("Unable to generate local file copy from url " + oldName);
                Log.Error(ex);
            }

            return string.Empty;
        }

        void selectDocumentView_ChangeFilter(object sender, EventArgs<string> e)
        {
        }

        void selectDocumentView_ClickFileIcon(object sender, EventArgs<string> e)
        {
            // The extension is lowercased before the check, so "PDF" and "pdf" count as the same
            // type; an allowed file opens with the shell's default program.
            if (!Settings.Default.BlockedFileTypes.Contains(System.IO.Path.GetExtension(e.Value).ToLowerInvariant()))
            {
                System.Diagnostics.Process.Start(e.Value);
            }
        }

        void selectDocumentView_ConvertFiles(object sender, ListFileConverterEventArgs e)
        {
            // The worker thread creates the wait window, so the field stays null for a moment
            // after this call returns.
            ShowWaitWindow(Resources.ConvertCaption);
            // Polls every 150 ms while pumping UI messages, until the worker thread has assigned
            // waitwindow; the loop below writes to it.
            while (waitwindow == null)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(150);
            }
            // i is the one-based position of the file, shown as "i of total" in the progress text.
            int i = 0;
            foreach (OnFileConvertEventArgs file in e.Files)
            {
                i++;
                string error = string.Empty;
                try
                {
                    System.Uri url = new System.Uri(file.FileName);
                    
                    //Convert the file if it exists or if it is not on the file system (like http or https).
                    if (System.IO.File.Exists(file.FileName) || !url.IsFile)
                    {
                        RalberelPdfConverter pdfconvert = new RalberelPdfConverter();

                        if (pdfconvert.IsConverterAvailable(file.FileName))
                        {
                            waitwindow.ProcessMessage = string.Format(Resources.ConvertProcess, i, e.Files.Count);
                            error = pdfconvert.ConvertFile(file.FileName);
                            // A non-empty result from ConvertFile is passed with the row index to
                            // the view's SetPdfIcons.
                            if (error != string.Empty)
                            (sender as SelectDocumentView).SetPdfIcons(error, file.RowIndex);
                        }
                        else
                        {
                            if (error != string.Empty)
                                (sender as SelectDocumentView).SetConvertException(error, file.RowIndex);
                        }
                    }
                    else
                    {
                        // A missing file is reported in the wait window and logged, and the loop
                        // goes on with the next file.
                        waitwindow.ProcessMessage = string.Format("filen {0} findes ikke", file.FileName);
                        Log.Error(string.Format("The file {0} could not be found", file.FileName));
                    }
                }
                catch (InvalidOperationException ex)
                {

                    // An InvalidOperationException is shown to the user in a FailureView; any
                    // other exception is only logged. In both cases the next file is still
                    // processed.
                    FailureView failureView = new FailureView();
                    failureView.ShowError("Unable to convert this type to PDF", ex);
                    failureView.Dispose();
                }
                catch (Exception ex)
                {
                    Log.Error("Exception when converting document to pdf");
                    Log.Error(ex);
                }
            }
            // Closing ends the worker's current ShowDialog; its loop stops only when that dialog
            // returned OK or Abort.
            waitwindow.SafeClose();
        }

        #region Utilities
        /// <summary>
        /// Path must match DriveInfo.Name exactly, as GetPathRoot gives it, for example "Z:\". Only
        /// network drives match, and their first two characters, such as "Z:", go to GetUNCPath.
        /// Every other case returns an empty string.
        /// </summary>
        public string FindUNCPaths(string Path)
        {
            System.IO.DriveInfo[] Drives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo Drive in Drives)
            {
                if (Drive.Name == Path && Drive.DriveType == System.IO.DriveType.Network)
                {
                    System.IO.DirectoryInfo DInfo = Drive.RootDirectory;
                    return GetUNCPath(DInfo.FullName.Substring(0, 2));
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// A path that is already UNC comes back unchanged. Otherwise WMI's Win32_LogicalDisk entry
        /// for the drive is read. For DriveType 4 the share's ProviderName is returned with the
        /// verbatim @"\\" appended, and any other drive type gives back the input.
        /// </summary>
        public string GetUNCPath(string path)
        {
            if (path.StartsWith(@"\\")) //if it already is a UNC path return it
                return path;

            ManagementObject mo = new ManagementObject();
            mo.Path = new ManagementPath(string.Format("Win32_LogicalDisk='{0}'", path));
            //DriveType 4 = Network Drive
            if (Convert.ToUInt32(mo["DriveType"]) == 4)
                return Convert.ToString(mo["ProviderName"]) + @"\\";
            else
                return path;
        }
        #endregion


        private void ShowWaitWindow(string matterno)
        {
            bgWaitWindow.WorkerSupportsCancellation = true;
            // Each handler once, however often the window is shown.
            bgWaitWindow.DoWork -= new DoWorkEventHandler(bgWaitWindow_DoWork);
            bgWaitWindow.DoWork += new DoWorkEventHandler(bgWaitWindow_DoWork);
            bgWaitWindow.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bgWaitWindow_RunWorkerCompleted);
            bgWaitWindow.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWaitWindow_RunWorkerCompleted);

            // RunWorkerAsync throws InvalidOperationException while the worker is still busy, so a
            // new wait window can start only after the previous DoWork loop has ended.
            bgWaitWindow.RunWorkerAsync(matterno);
        }

        /// <summary>
        /// Runs once DoWork's loop ends. Nulling the field makes the next conversion's polling loop
        /// wait for a new window rather than use this disposed one.
        /// </summary>
        void bgWaitWindow_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //This code was put in a try catch because we can't assume that the
            //waitwindow object isn't null when bgwaitwindow thread is completed.
            //Log error so we can see why we would have gotten this Null exception in the waitwindow
            try
            {
                if (waitwindow != null)
                {
                    waitwindow.Dispose();
                    waitwindow = null;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception when WaitWindow Worker had completed");
                Log.Error(ex);
            }
        }

        void bgWaitWindow_DoWork(object sender, DoWorkEventArgs e)
        {
            //since the waitwindow object is run in seperate thread than the UI we have
            //to create the object here and not in other thread than to set handles to its events
            waitwindow = new Ralberel.Zalsalor.Repository.SendTo.Core.Views.WaitWindow(
                "Zalsalor Office", Resources.ConvertCaption, "");

            // register the OnUpdateWatiWindowMessage event 
            OnUpdateMessage += (o, ee) =>
            {
                try
                {
                    // Completion can null the field on another thread, so an update that arrives
                    // late is logged and dropped.
                    if (waitwindow == null)
                    {
                        Log.Debug("Trying to update Waitwindow when Waitwindow is NULL");
                        return;
                    }

                    // An empty caption or message keeps the current text, while the process text
                    // is always passed on.
                    if (ee.CaptionText != string.Empty)
                        waitwindow.WaitCaption = ee.CaptionText;

                    if (ee.MessageText != string.Empty)
                        waitwindow.WaitMessage = ee.MessageText;


                    waitwindow.UpdateProcessText(ee.ProcessText);


                }
                catch (Exception ex)
                {
                    Log.Error("Exception when updating the wait window");
                    Log.Error(ex);
                }
            };

            //Show the waitwindow as a dialog under this thread
            while (!bgWaitWindow.CancellationPending)
            {
                // ShowDialog blocks this worker thread until the window closes. Only OK or Abort
                // request cancellation, so any other result shows the dialog again.
                DialogResult result = waitwindow.ShowDialog();
                if (result == DialogResult.OK)
                {
                    Log.Debug("All Documents loaded by the SelectDocumentView");
                    bgWaitWindow.CancelAsync();
                }

                if (result == DialogResult.Abort)
                {
                    bgWaitWindow.CancelAsync();
                    Log.Debug("User closed waitwindow while waiting for documents");
                }
            } //End Waitwindow thread task
        }

        /// <summary>
        /// Must be paired with EndDataSourceUpdate, which cancels the worker and closes the window.
        /// </summary>
        internal void BeginDataSourceUpdate(string matterNo)
        {
            ShowWaitWindow(matterNo);
        }

        internal void EndDataSourceUpdate()
        {
            // The window may not be made yet: the cancelled worker then never shows it.
            bgWaitWindow.CancelAsync();
            if (waitwindow != null)
                waitwindow.SafeClose();
        }
    }
}
