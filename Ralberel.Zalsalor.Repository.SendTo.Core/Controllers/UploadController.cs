/*
 * Runs a batch upload of selected files behind a small progress form. CreateForm wraps the view in
 * a ContainerForm whose Load handler starts a below-normal-priority thread running UploadFiles.
 * The form refuses to close while the ControllerFormRefName reference is held, and once closed it
 * sets m_eject, which UploadFile polls. UploadFiles feeds the files through ProcessItems, marshals
 * each BaseUploadController.UploadFile call to the form's thread with Invoke, and groups files
 * under a master document id. Only if every file completed does it bill time and book any
 * appointment. Named RefCounter counters coordinate waits between the worker, the form and
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.SendTo.Core.Services;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;
using System.Threading;
using System.ComponentModel;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Controllers
{
    internal class UploadController<T> : BaseUploadController, IDisposable
    {
        public const string RefCounterName = "UploadControllerRef";
        public const string ControllerFormRefName = "UploadControllerForm";

        IModel<T> m_model;
        IUploadView m_view;
        SaveFile m_saveFile;
        IEnumerable<ItemDescription> m_selectedFiles;
        IEnumerable<MetaDataViewRow> m_metadata;
        /// <summary>
        /// Written by the FormClosed handler and read on the upload path through the getEject
        /// lambda, hence volatile.
        /// </summary>
        volatile bool m_eject;
        Thread m_loadThread;
        Form m_form;
        
        
	    public UploadController(IModel<T> model, IUploadView view, IEnumerable<ItemDescription> selectedFiles, IEnumerable<MetaDataViewRow> metadata, SaveFile saveFile)
        {
            m_model = model;
            m_view = view;
            m_selectedFiles = selectedFiles;
            m_saveFile = saveFile;
            m_metadata = metadata;
        }
        
        public Form CreateForm(string clientId, string matterId, TimeSpan duration)
        {
            m_form = new ContainerForm(m_view.MainControl)
                       {
                           Text = Resources.UploadCaption, 
                           StartPosition = FormStartPosition.CenterParent,
                           ShowInTaskbar = false,
                           Height = 125,
                           ShowOK = false
                       };

            // Taken before the form loads and released only in the upload thread's finally, so
            // FormClosing cancels every close until the upload run ends.
            RefCounter.AddReference(ControllerFormRefName);

            m_form.Load += (sender, e) =>
            {
                // The upload runs off the UI thread; view and form access inside it goes through
                // Invoke or SafeInvoke.
                m_loadThread = new Thread(() =>
                {
                    m_form.Safe(() =>
                    {
                        try
                        {
                            UploadFiles(RefCounterName, m_form, m_model);
                        }
                        finally
                        {
                            RefCounter.RemoveReference(ControllerFormRefName);
                            // Closes only after the reference above is gone, so FormClosing does
                            // not cancel this close.
                            m_form.SafeInvoke(() => m_form.Close());
                        }
                    });
                })
                {Priority = ThreadPriority.BelowNormal, Name = "UploadFiles"};
                m_loadThread.Start();
            };
            m_form.FormClosing += m_form_FormClosing;
            m_form.FormClosed += (sender, e) => m_eject = true;

            return m_form;
        }

        private void m_form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Applies to the user's close button too: while the upload thread holds the reference,
            // closing is refused.
            if (RefCounter.StillReferenced(ControllerFormRefName))
                e.Cancel = true;
        }

        public void UploadFiles(string refCountName, Form form, IModel model)
        {
            string clientId = model.ClientId;
            string matterId = model.MatterId;

            System.TimeSpan duration = model.TimeRegInfo.TimeReg_Duration;
            string timeRegDescription = model.TimeRegInfo.TimeReg_Description;
            string selectedWorkType = model.TimeRegInfo.TimeReg_SelectedWorkType;
            // Dispose locks the same object, so it waits for a running upload to finish.
            lock (this)
            {
                // Snapshot of the selection, giving ProcessItems a fixed-length list.
                var filesToUpload = m_selectedFiles.ToArray();

                RefCounter.AddReference(refCountName);
                RefCounter.AddReferenceToForm();

                try
                {
                    // The description row is looked up once by the name from settings; its Value
                    // is overwritten before each file so the metadata built for that file carries
                    // that file's Description.
                    var description = m_metadata.FirstOrDefault(m => m.Name == Settings.Default.DokumentBeskrivelse);
                    Guid? masterDocumentId = null;

                    int remaining = filesToUpload.Count();
                    // One reference is added under this name per attempted file and removed by
                    // UploadFile, so the wait after ProcessItems can tell when all saves have
                    // ended.
                    string internalRefCountName = "internalRefCountName";
                    var completedFiles = ProcessItems(filesToUpload,
                        (item, p) =>
                        {
                            try
                            {
                                //Add this for each file we handle and remove it last thing in UploadFile
                                RefCounter.AddReference(internalRefCountName);

                                form.Invoke(new Action(() => m_view.Text = item.Name));

                                if (description != null && item != null)
                                {
                                    description.Value = item.Description;
                                }

                                // The files of a group, up to its LastInGroup file, share the
                                // first file's id as master. The last file clears it once its
                                // upload ends, so the next file starts a new group.
                                if (!masterDocumentId.HasValue)
                                {
                                    masterDocumentId = item.DocumentId;
                                }
                            }
                            catch
                            {
                                Log.Error("UploadFiles setting the name failed");
                                throw;
                            }


                            try
                            {
                                // Invoke runs UploadFile on the form's thread and blocks this
                                // worker until it returns, bringing any exception back here so
                                // ProcessItems records the file as failed.
                                form.Invoke(new Action(() =>
                                {
                                    remaining--;
                                    // p is the per-item progress callback from ProcessItems,
                                    // passed through as UploadFile's progress.
                                    BaseUploadController.UploadFile(internalRefCountName, m_model, m_saveFile, clientId, matterId, p, masterDocumentId, item, m_metadata.Select(x => x.ToMetaData() ), () => m_eject);
                                }));
                            }
                            catch
                            {
                                // Each loop removes references until the counter reports zero,
                                // clearing both counters before the exception goes back to
                                // ProcessItems.
                                Log.Error("Failed to invoke UploadFile");
                                Log.Error("Removing all references");
                                while (RefCounter.RemoveReference(refCountName) != 0) ;
                                while (RefCounter.RemoveReference(internalRefCountName) != 0) ;
                                throw;
                            }
                            finally
                            {
                                // Being in finally, the group also ends when its last file fails.
                                if (item.LastInGroup)
                                {
                                    masterDocumentId = null;
                                }
                            }
                                
                        },
                                               failures => AskRetry(form, failures.Count(), filesToUpload.Length, failures.Select(x => x.Value)),
                                               p => form.SafeInvoke(() => m_view.Value = p));

                    //Wait for all internal files to be saved
                    RefCounter.BlockUntilNoReferences(internalRefCountName, new TimeSpan(0, 2, 0)); 

                    // Adds a reference under RefCounterName, the name Dispose waits on.
                    RefCounter.AddReference(RefCounterName);
                    // The result starts as Cancel and becomes OK only after billing and the
                    // appointment have succeeded.
                    form.DialogResult = DialogResult.Cancel;
                    ((ContainerForm) form).ResultFromDialog = DialogResult.Cancel;

                    // Success means every selected file completed; completedFiles is evaluated
                    // here and again in the failure log.
                    if (filesToUpload.Length == completedFiles.Count())
                    {
                        //Success!
                        try
                        {
                            try
                            {
                                // Billing is skipped after an eject, without a matter id, or when
                                // m_model.TimeReg_Duration is zero or less; the billed length is
                                // the duration read from model.TimeRegInfo at the start.
                                if (!m_eject && !string.IsNullOrEmpty(matterId) && m_model.TimeReg_Duration > TimeSpan.Zero)
                                {
                                    m_model.Bill(matterId, DateTime.Now, duration, selectedWorkType, timeRegDescription);
                                }

                                // The appointment is booked whenever one is set, whether or not an
                                // eject occurred.
                                if (m_model.Appointment != null)
                                {
                                    m_model.BookAppointment(matterId, m_model.Appointment.Date, m_model.Appointment.Employee, m_model.Appointment.Description);
                                }
                                form.DialogResult = DialogResult.OK;
                                ((ContainerForm)form).ResultFromDialog = DialogResult.OK;
                                //Report file(s) upload as success.
                                m_view.Success();

                                // Holds the worker 600 ms after Success before references are
                                // cleared and the form is closed.
                                Thread.Sleep( 600 );
                            }
                            catch(Exception ex)
                            {
                                Log.Error("Failed to invoke Register time / Book Appointment");
                                throw ex;
                            }
                        }
                        finally
                        {
                            while (RefCounter.RemoveReference(refCountName) != 0) ;
                            while (RefCounter.RemoveReference(internalRefCountName) != 0) ;
                        }
                    }
                    else
                    {
                        //Report fail
                        m_view.Fail();
                        // The arguments map as {0} completed count, {1} client and {2} matter.
                        Log.Error(string.Format("Failed to register/journalize file(s) on client {1}, case {2}. Only succeeded on {0} file(s).",
                                                completedFiles.Count(), clientId, matterId));
                        while (RefCounter.RemoveReference(refCountName) != 0) ;
                        while (RefCounter.RemoveReference(internalRefCountName) != 0) ;
                    }
                    RefCounter.RemoveReference(refCountName);
                }
                catch (InvalidOperationException ex)
                {
                    while (RefCounter.RemoveReference(refCountName) != 0) ;
                    Log.Error(string.Format("UploadController.UploadFiles failed with {0}", ex.Message));
                    throw ex;
                }
                catch (WarningException)
                {
                    try
                    {
                        // A WarningException ends the batch as a cancel: the view shows failure
                        // and the batch counter is cleared, and nothing is rethrown unless showing
                        // the failure itself throws.
                        form.SafeInvoke(() => m_view.Fail());
                    }
                    catch (Exception ex)
                    {
                        Log.Debug(string.Format("Warning : {0}", ex.Message));
                        throw ex;
                    }
                    finally
                    {
                        Log.Debug("User Cancelled");
                        while (RefCounter.RemoveReference(refCountName) != 0) ;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(string.Format("UploadFiles failed with {0}", ex.Message));
                    while (RefCounter.RemoveReference(refCountName) != 0) ;
                    Log.Debug("Passing on exception");
                    throw ex;
                }
                finally
                {
                    //Wait for all upload file calls to end
                    RefCounter.BlockUntilNoReferences(refCountName, new TimeSpan(0, 2, 0)); 
                    // Waits up to two minutes for refCountName to drain, then undoes the
                    // AddReferenceToForm from the start.
                    RefCounter.RemoveReferenceToForm();
                }
            }
        }

        public void Dispose()
        {
            // Locking first makes a running UploadFiles end before this waits up to one minute for
            // RefCounterName and then closes and disposes the form.
            lock (this)
            {
                RefCounter.BlockUntilNoReferences(RefCounterName, new TimeSpan(0, 1, 0));
                m_form.SafeInvoke(() => m_form.Close());
                m_form.SafeInvoke(() => m_form.Dispose());
            }
        }
    }
}
