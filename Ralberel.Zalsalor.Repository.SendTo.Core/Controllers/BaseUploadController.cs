/*
 * Gives derived upload controllers a retrying batch loop and a single-file upload routine.
 * ProcessItems runs a caller-supplied action over a list and turns each item's own progress into
 * an overall percentage. After any pass with failures, it lets shallRetry decide whether to run
 * another pass over what is left. AskRetry is a shallRetry choice that asks the user through a
 * failure dialog. UploadFile holds a lock on the model, registers the file, hands it to saveFile,
 * saves its metadata and waits on an event, checking the eject callback between steps.
 */
using System;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using System.Collections.Generic;
using System.Linq;
using Ralberel.Zalsalor.Repository.Diagnostics;
using System.Threading;
using System.Globalization;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Controllers
{
    public abstract class BaseUploadController
    {
        /// <summary>
        /// Runs every item once per pass and repeats passes over the items still not completed
        /// until all succeed or shallRetry declines. Items are tracked by equality in a HashSet, so
        /// an item listed twice runs once. Returns the completed items as listed, not the failures.
        /// </summary>
        protected IEnumerable<T> ProcessItems<T>(IList<T> items, Action<T, Action<int>> processItem, Func<IEnumerable<KeyValuePair<T, Exception>>, bool> shallRetry, Action<int> progress)
        {
            int count = items.Count;
            var completedItems = new HashSet<T>();
            bool eject = false;


            do
            {
                progress(0);

                var failures = new Queue<KeyValuePair<T, Exception>>();

                for (int i = 0; i < count; i++)
                {
                    var item = items[i];

                    // Items completed in an earlier pass, or earlier in this pass under an equal
                    // value, are skipped but still advance the progress bar.
                    if (!completedItems.Contains(item))
                    {
                        try
                        {
                            // Maps the item's own 0-100 progress into its slice of the total with
                            // integer division: with count 4 and i 1, p 50 gives 25 + 12 = 37.
                            processItem(item, p => progress((i * 100 / count) + (p / count)));
                            completedItems.Add(item);
                        }
                        catch (Exception ex)
                        {
                            Log.Warn(ex);
                            failures.Enqueue(new KeyValuePair<T, Exception>(item, ex));
                        }
                    }
                    // After item i the bar sits at the end of its slice, e.g. (1 + 1) * 100 / 4 =
                    // 50.
                    progress((i + 1) * 100 / count);
                }                

                // shallRetry is asked only after a pass with failures; a pass without failures has
                // completed every remaining item, so the loop ends.
                if (failures.Any())
                {
                    eject = !shallRetry(failures);
                }
            }
            while (items.Any(x => !completedItems.Contains(x)) && !eject);

            Log.Debug($"ProcessItem status : Count : {count}, CompletedCount : {completedItems.Count}, eject : {eject}");

            // Where is deferred, so the completed set is read each time the result is enumerated.
            return items.Where(completedItems.Contains);
        }

        protected bool AskRetry(Control owner, int failed, int total, IEnumerable<Exception> failures)
        {
            // res is set inside the delegate given to SafeInvoke; if it stays None the method
            // returns false, which ends the retry loop.
            var res = DialogResult.None;

            owner.SafeInvoke(() => 
                res = FailureView.ShowDialog(owner, string.Format(CultureInfo.CurrentCulture, Resources.TryAgain, failed, total), failures, true));

            return res == DialogResult.Retry;
        }

        public static void UploadFile(string refCounterName, IModel model, SaveFile saveFile, string clientId, string matterId, Action<int> updateProgress, Guid? masterDocumentId, IItemDescription item, IEnumerable<MetaData> metadata, Func<bool> getEject)
        {
            // Uploads sharing one model object run one at a time.
            lock (model)
            {
                using var fileEventReset = new ManualResetEvent(false);
                Uri result = null;
                
                // An eject before anything is saved only releases this call's reference.
                if (getEject())
                {
                    RefCounter.RemoveReference(refCounterName);
                    return;
                }

                try
                {
                    // The stored name is the item's Name plus the extension of its FileName: Name
                    // 'Contract' with FileName 'draft.docx' gives 'Contract.docx'.
                    result = model.SaveFile(item.DocumentId, clientId, matterId, item.Name + System.IO.Path.GetExtension(item.FileName), masterDocumentId);

                    if (!getEject())
                    {
                        // Takes the text after the last '/' of the returned URI, e.g.
                        // '.../files/Contract.docx' gives 'Contract.docx'; text without '/' is
                        // kept whole, since -1 + 1 is 0.
                        string registeredFileName = result.ToString().Substring(result.ToString().LastIndexOf('/') + 1);

                        saveFile(refCounterName, item.State, item.FileName, registeredFileName, result, updateProgress);
                        fileEventReset.Set();
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Save File failed for " + item.FileName);

                    Log.Error($" Exception is : {ex.Message}");

                    // If SaveFile had already returned a URI, the model is told that file was not
                    // saved before the failure is rethrown.
                    if (result != null)
                        model.FileNotSaved(result);

                    RefCounter.RemoveReference(refCounterName);

                    throw;
                }

                // After an eject the registered file is reported not saved and the event is set,
                // so the wait below returns at once.
                if (!getEject())
                {
                    try
                    {   
                        model.SaveMetadata(result, clientId, matterId, item.MailFrom, item.MailTo, item.MailReceived, metadata);
                    }
                    catch
                    {
                        Log.Error("Save Metadata failed for " + item.FileName);

                        RefCounter.RemoveReference(refCounterName);

                        throw;
                    }
                }
                else
                {
                    model.FileNotSaved(result);
                    fileEventReset.Set();
                }
                
                DateTime dtStart = DateTime.Now;
                int allowedMinutes = 2;

                // The event is set after saveFile succeeds or once an eject reported the file
                // not saved.
                fileEventReset.WaitOne(new TimeSpan(0, allowedMinutes, 0));

                // Minutes is only the minutes component of the elapsed time, so this logs when the
                // wait lasted between two and three minutes.
                if( ( DateTime.Now - dtStart ).Minutes == allowedMinutes )
                {
                    Log.Debug( "BaseUploadController.UploadFile timed out" );
                }

				RefCounter.RemoveReference(refCounterName);
			}
        }
    }
}
