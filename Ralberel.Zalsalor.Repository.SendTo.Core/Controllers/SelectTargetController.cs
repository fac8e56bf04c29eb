/*
 * Drives the select-target dialog, where the user searches clients or matters, picks one and sees
 * its metadata, work types and employees. The constructor wires view events and fills the
 * descriptor from the model's files. CreateForm builds the window from saved ViewSettings, or from
 * the model's IDs when there are none, and saves the settings back when the form closes with OK.
 * Query or scope changes start a background search whose rows reach the grid through SafeInvoke.
 * Selecting a row loads metadata on the event's own thread, then starts a background thread for
 * work types and employees.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Controllers
{
    using Control = System.Windows.Forms.Control;

    /// <summary>
    /// T only passes through to IModel&lt;T&gt; and ItemDescription.FromFiles&lt;T&gt;; the
    /// controller does nothing else with it.
    /// </summary>
    internal class SelectTargetController<T> : IDisposable
    {
        #region Private fields
        private const int ThreadTimeout = 2;
        private ISelectTargetView m_view;
        private IModel<T> m_model;
        /// <summary>
        /// The process name is sent with every metadata request and is compared against host names
        /// to decide whether server descriptions overwrite the user's.
        /// </summary>
        private readonly string m_program = Process.GetCurrentProcess().ProcessName;
        private bool m_acceptable;
        private Thread m_showTargetsThread;
        /// <summary>
        /// Each event starts signalled, is reset while its job runs and is set again in a finally
        /// block, so it reads as ended whenever no job is active.
        /// </summary>
        private ManualResetEvent m_showTargetsEnded;
        private Thread m_getMetadataThread;
        private ManualResetEvent m_getMetadataEnded;
        private Thread m_getWorktypeThread;
        private ManualResetEvent m_getWorktypeEnded; 
        #endregion

        #region Constructor
        public SelectTargetController(IModel<T> model, ISelectTargetView view)
        {
            m_model = model;
            m_view = view;

            // set eventhandler
            m_view.TargetGrid.SelectedItemChanged += TargetGrid_SelectedItemChanged;

            m_view.ToolStrip.Help += ToolStrip_Help;
            m_view.ToolStrip.QueryTextChanged += ToolStrip_QueryTextChanged;
            m_view.ToolStrip.ViewStateChanged += ToolStrip_ViewStateChanged;

            // The descriptor items must exist before a row is selected, because the selection
            // handler updates each item's Required flag and description.
            m_view.Descriptor.Items = ItemDescription.FromFiles<T>(m_model.Files);

            // This cursor stays until the first search finishes; ShowTargets switches it to
            // Default only if it is still AppStarting.
            m_view.MainControl.Cursor = Cursors.AppStarting;
      
            m_showTargetsEnded = new ManualResetEvent(true);
            m_getMetadataEnded = new ManualResetEvent(true);
            m_getWorktypeEnded = new ManualResetEvent(true); 
        } 
        #endregion

        #region Public instance methods
        public Form CreateForm()
        {
            var form = new ContainerForm(m_view.MainControl)
                           {
                               Text = Resources.SelectCaption, Width = 421
                           };

            var viewSettings = (ViewSettings) m_model.ViewSettings;

            // A matter ID takes precedence. For example, MatterId "M1" with ClientId "C1" gives
            // the query "M1" and the Matters scope.
            var clientOrMatterId = m_model.MatterId ?? m_model.ClientId;

            if (viewSettings != null)
            {
                // An explicit ID overrides the saved scope; the saved scope applies only when both
                // IDs are null.
                m_view.ToolStrip.ViewState =
                    m_model.MatterId != null ? Scope.Matters :
                    m_model.ClientId != null ? Scope.Clients :
                    viewSettings.Scope;
                m_view.ToolStrip.QueryText = clientOrMatterId ?? string.Empty;
                // Empty bounds are stored when the form was last closed while not in Normal state,
                // so default placement is kept then.
                if (!viewSettings.FormBounds.IsEmpty)
                {
                    form.Bounds = viewSettings.FormBounds;
                    form.StartPosition = FormStartPosition.Manual;
                    // If the saved bounds no longer fit on the screens, for example after a
                    // monitor is removed, Windows picks the placement instead.
                    EnsureWithinScreenBounds(form);
                }

                form.SetContainedPreferredWidth(m_view.PreferredWidth);

                // Previous result rows are restored with no row selected.
                m_view.TargetGrid.Items = viewSettings.Rows;
                m_view.TargetGrid.SelectedRowIndex = -1;

                m_view.Appointment.Employees = viewSettings.Employees;

                m_view.TimeTracking.WorkTypes = viewSettings.WorkTypes;
            }
            else
            {
                // Vi har ikke ViewSettings når der søges via opkald fra Findsager i NAV 
                m_view.ToolStrip.ViewState = 
                    m_model.MatterId != null ? Scope.Matters :
                    m_model.ClientId != null ? Scope.Clients :
                    Scope.AllMatters; 
                m_view.ToolStrip.QueryText = clientOrMatterId;

                form.SetContainedPreferredWidth(m_view.PreferredWidth);
                // The height follows the width by a 1.62 ratio; a width of 600 gives a height of
                // 370.
                form.Height = (int)(form.Width / 1.62f);
            }
            // Both panels are enabled only outside the Clients scope; ToolStrip_ViewStateChanged
            // reapplies the same rule when the scope changes.
            m_view.TimeTracking.Enabled = m_view.ToolStrip.ViewState != Scope.Clients;
            m_view.Appointment.Enabled = m_view.ToolStrip.ViewState != Scope.Clients;

            // Settings are saved only on an OK close; an IOException from Save is swallowed, so a
            // failed save never blocks closing.
            form.FormClosing += (sender, e) =>
                                    {
                                        if (form.DialogResult != DialogResult.OK) return;
                                        try
                                        {
                                            // Bounds are kept only in Normal state; a maximized or
                                            // minimized window stores Rectangle.Empty, which
                                            // CreateForm reads as "no saved bounds".
                                            m_model.ViewSettings = new ViewSettings(
                                                m_view.ToolStrip.ViewState,
                                                m_view.TargetGrid.SelectedRowIndex - 1,
                                                m_view.TargetGrid.Items.ToArray(),
                                                m_view.Metadata.Items.ToArray(),
                                                form.WindowState == FormWindowState.Normal ? form.Bounds : Rectangle.Empty,
                                                m_view.TimeTracking.BillableTime,
                                                m_view.TimeTracking.WorkTypes.ToArray(),
                                                m_view.Appointment.Employees.ToArray()
                                            )
                                            .Save();
                                        }
                                        catch (IOException)
                                        {
                                        }
                                    };
            return form;
        }

        private void EnsureWithinScreenBounds(Form form)
        {
            // The whole desktop rectangle must lie inside the virtual screen that spans all
            // monitors; a partial overlap counts as outside.
            bool isWithin = SystemInformation.VirtualScreen.Contains(form.DesktopBounds);
            if (!isWithin)
            {                
                // WindowsDefaultBounds lets Windows choose both position and size, so the saved
                // bounds are dropped.
                form.StartPosition = FormStartPosition.WindowsDefaultBounds;                
            }                        
        } 
        #endregion

        #region Private methods
        private void ToolStrip_ViewStateChanged(object sender, EventArgs e)
        {
            ShowTargets(m_view.ToolStrip.ViewState, m_view.ToolStrip.QueryText);
            // The grid caption follows the scope: Client for the Clients scope, Matter for every
            // other scope.
            m_view.TargetGrid.Text = m_view.ToolStrip.ViewState == Scope.Clients
                                       ? Resources.Client
                                       : Resources.Matter;
            m_view.TimeTracking.Enabled = m_view.ToolStrip.ViewState != Scope.Clients;
            m_view.Appointment.Enabled = m_view.ToolStrip.ViewState != Scope.Clients;
        }

        /// <summary>
        /// Each call starts a new thread and leaves earlier ones running; only the latest one
        /// shows its rows. The lock covers only creating and starting the thread, not the search
        /// itself.
        /// </summary>
        private void ShowTargets(Scope scope, string queryText)
        {
            lock (this)
            {
                Thread search = null;
                search = m_showTargetsThread = new Thread(
                    () =>
                        {
                            Trace.WriteLine("ShowTargets started");
                            // The event is reset here inside the thread, and the finally block
                            // sets it again even when the search throws or the thread is aborted.
                            m_showTargetsEnded.Reset();
                            try
                            {
                                ITarget[] rows = null;
                                // The search runs on this worker thread; only the grid and cursor
                                // updates are marshalled to the UI thread.
                                m_view.Safe(() => rows = m_model.FindMatters(scope, queryText)
                                    .Select(x => new Target(x)).ToArray());
                                m_view.SafeInvoke(() =>
                                                      {
                                                          // A later search has started: its rows are shown, not these.
                                                          if (search != m_showTargetsThread)
                                                              return;
                                                          if (m_view.MainControl.Cursor == Cursors.AppStarting)
                                                          {
                                                              m_view.MainControl.Cursor = Cursors.Default;
                                                          }
                                                          m_view.TargetGrid.Items = rows;
                                                      });
                            }
                            catch (ThreadAbortException)
                            {
                            }
                            finally
                            {
                                m_showTargetsEnded.Set();
                                Trace.WriteLine("ShowTargets stopped");
                            }
                        })
                                        {
                                            // As a background thread it does not keep the process
                                            // alive after the dialog closes.
                                            IsBackground = true, Priority = ThreadPriority.BelowNormal, Name = "FindMatters"
                                        };
                m_showTargetsThread.Start();
            }
        }

        private void ToolStrip_QueryTextChanged(object sender, EventArgs e)
        {
            ShowTargets(m_view.ToolStrip.ViewState, m_view.ToolStrip.QueryText);
        }

        private void ToolStrip_Help(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void ShowHelp()
        {
            using (var help = new ContainerForm(new AboutView(Resources.AboutText))
                                  {
                                      ShowOK = false,
                                      Text = Resources.About,
                                      ShowInTaskbar = false,
                                      Icon = Resources.help24.ToIcon(),
                                      StartPosition = FormStartPosition.CenterParent
                                  })
            {
                // The design size of 490x260 is scaled by the ratio of the current auto-scale
                // dimensions to 6x13; dimensions of 12x26 give 980x520.
                var factor = help.CurrentAutoScaleDimensions;
                var scale = new PointF(factor.Width / 6f, help.CurrentAutoScaleDimensions.Height / 13f);
                help.Width = (int) (490*scale.X);
                help.Height = (int) (260*scale.Y);
                // The scaled size becomes the minimum, so the dialog can grow but not shrink below
                // it.
                help.MinimumSize = help.Size;
                help.ShowDialog(m_view);
            }
        }

        /// <summary>
        /// Read each time a row is selected, so whatever value is set at that moment is sent with
        /// the metadata request.
        /// </summary>
        public Guid DocumentId { get; set; }

        /// <summary>
        /// Metadata is fetched on the thread that raises the event, while work types and employees
        /// load on a separate background thread; with no selection, all three panels are cleared.
        /// </summary>
        private void TargetGrid_SelectedItemChanged(object sender, EventArgs e)
        {
            var target = m_view.TargetGrid.SelectedItem;
            m_acceptable = (target != null);

            if (m_acceptable)
            {
                Trace.WriteLine("SelectedItemChanged started");
                m_getMetadataEnded.Reset();
                try
                {
                    // Get metadata
                    System.Collections.Generic.IEnumerable<NAVSvcClient.MatterMetaData.MetaData> metadata = null;
                    // ToArray forces the service call to run inside Safe; if no result is
                    // assigned, the null is replaced by an empty array below.
                    m_view.Safe(() => metadata = target.GetMetaData(m_model, DocumentId, m_program).ToArray());
                    Trace.WriteLine("Metadata loaded");
                    if (metadata == null) metadata = new NAVSvcClient.MatterMetaData.MetaData[0];
                    m_view.SafeInvoke(
                        () =>
                            {
                                m_view.Metadata.Items = metadata.Select(MetaDataExtensions.ToRow);

                                // Only the field named by the DokumentBeskrivelse setting drives
                                // the descriptor; without it, the descriptions stay as they are.
                                var description = metadata.FirstOrDefault(x => x.FieldName == Settings.Default.DokumentBeskrivelse);
                                if (description != null)
                                {
                                    // The comparison ignores case, so "OUTLOOK" matches. For these
                                    // hosts only the Required flag is copied; otherwise the
                                    // server's DataContent replaces every item's description.
                                    bool isEmailAddIn = string.Compare("outlook", m_program, true) == 0 ||
                                                        string.Compare("Ralberel.Zalsalor.Repository.SendTo", m_program, true) == 0;

                                    foreach (ItemDescription itemDescription in m_view.Descriptor.Items)
                                    {
                                        itemDescription.DescriptionRequired = description.Required;
                                        if (!isEmailAddIn)
                                        {
                                            itemDescription.Description = description.DataContent;
                                        }
                                    }
                                    // The descriptions are revalidated because the Required flags
                                    // may have just changed.
                                    m_view.Descriptor.ValidateDescriptions();
                                }

                            });
                }
                catch (ThreadAbortException)
                {
                }
                finally
                {
                    m_getMetadataEnded.Set();
                    Trace.WriteLine("SelectedItemChanged stopped");
                }

                // Get worktype
                m_getWorktypeThread = new Thread(() =>
                {
                    Trace.WriteLine("Get worktype started");
                    m_getWorktypeEnded.Reset();
                    try
                    {
                        ComboBoxRow[] worktype = null;
                        ComboBoxRow[] employees = null;
                        m_view.Safe(() =>
                        {
                            worktype = target.GetWorkTypes(m_model).Select(x => x.ToRow()).ToArray();
                            employees = target.GetEmployees(m_model).Select(x => x.ToRow()).ToArray();
                        });
                        m_view.SafeInvoke(() =>
                        {
                            m_view.TimeTracking.WorkTypes = worktype;
                            m_view.Appointment.Employees = employees;
                        });
                    }
                    catch (ThreadAbortException)
                    {
                    }
                    finally
                    {
                        m_getWorktypeEnded.Set();
                        Trace.WriteLine("Get worktype stopped");
                    }
                }) { IsBackground = true, Priority = ThreadPriority.BelowNormal, Name = "GetWorkType" };
                m_getWorktypeThread.Start();

                // Returning here skips the clearing below, which applies only when nothing is
                // selected.
                return;
            }
            // Empty arrays, not null, are assigned so the panels show no rows.
            m_view.Metadata.Items = new MetaDataViewRow[0];
            m_view.Appointment.Employees = new ComboBoxRow[0];
            m_view.TimeTracking.WorkTypes = new ComboBoxRow[0];
        }

        public ISelectTargetView View
        {
            get { return m_view; }
        } 
        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
        }
        #endregion
    }
}
