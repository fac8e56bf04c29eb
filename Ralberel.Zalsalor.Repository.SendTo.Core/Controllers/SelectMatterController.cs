/*
 * Connects a matter or client selection view to a model: tool strip events start a search, and
 * grid selection records the chosen matter number. ShowTargets runs the model's FindMatters on a
 * new background thread each time, and the rows are shown only if no later search has started
 * since. CreateForm builds the hosting form and restores its saved bounds. It deletes the cache
 * file when the saved settings version differs from the assembly version, and it saves the bounds
 * again on close. If reading the company raises a configuration exception that asks for the
 * editor, CreateForm shows the settings dialog and returns null, so callers must handle a null
 * form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Services;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;

using Ralberel.UserSettings;
using Ralberel.UserSettings.Viewer;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using System.Diagnostics;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Controllers
{
    /// <summary> Select a matter or a client </summary>
    class SelectMatterController<T> : IDisposable
    {
        const int ThreadTimeout = 2;

        ISelectMatterView m_view;
        IModel<T> m_model;

        Thread m_showTargetsThread;
        ManualResetEvent m_showTargetsEnded;

        /// <summary>
        /// Queries CompanyService on every read with no caching; unlike CreateForm, this getter
        /// does not catch configuration exceptions.
        /// </summary>
        public string Company
        {
            get
            {
                return CompanyService.GetSelectedCompany();
            }
        }

        string m_program = Process.GetCurrentProcess().ProcessName;

        public Guid DocumentId { get; set; }

        /// <summary>
        /// Set from the grid selection; when the selection becomes null the previous value is kept.
        /// </summary>
        public string SelectedMatterNo { get; set; }

        public SelectMatterController(IModel<T> model, ISelectMatterView view)
        {
            m_model = model;
            m_view = view;

            m_view.TargetGrid.SelectedItemChanged += new EventHandler(TargetGrid_SelectedItemChanged);
            m_view.ToolStrip.Help += new EventHandler(ToolStrip_Help);
            m_view.ToolStrip.QueryTextChanged += new EventHandler(ToolStrip_QueryTextChanged);
            m_view.ToolStrip.ViewStateChanged += new EventHandler(ToolStrip_ViewStateChanged);

            // AppStarting stays until the first search result reaches the grid, which resets it to
            // Default.
            m_view.MainControl.Cursor = Cursors.AppStarting;

            // Starts signaled because no search is running yet; each search resets it while it
            // runs.
            m_showTargetsEnded = new ManualResetEvent(true);
        }

        void TargetGrid_SelectedItemChanged(object sender, EventArgs e)
        {
            ITarget target = m_view.TargetGrid.SelectedItem;
            if (target != null)
            {
                Target lTarget = target as Target;
                // Grid rows are built as Target wrappers in ShowTargets, so this cast recovers the
                // model item behind the row.
                SelectedMatterNo = lTarget.Item.MatterNo;
            }
        }

        public Form CreateForm()
        {
            //Get the Current Company
            string CurrentCompany = "";

            try
            {
                // If the exception is caught but ShowConfigurationEditor is false, CurrentCompany
                // stays empty and the caption shows only the select caption.
                CurrentCompany = CompanyService.GetSelectedCompany();
            }
            catch (Exceptions.RalberelInvalidConfigurationException ex)
            {
                if (ex.ShowConfigurationEditor == true)
                {
                    frmUserSettings lForm = new frmUserSettings("Outlook");

                    lForm.ExceptionText = "Unable to find a value for the Property " + string.Join(",", ex.MissingProperties.ToArray());
                    lForm.ShowDialog();
                    // Returning null tells the caller no selection form was built after the
                    // settings editor closed.
                    return null;
                }
            }

            ContainerForm form = new ContainerForm(m_view.MainControl)
            {
                Text = Properties.Resources.SelectCaption + "  " + CurrentCompany.Replace("%20", " "),
                Width = 690,
                Height = 730
            };
            FormViewSettings fvsettings = new FormViewSettings(Properties.Settings.Default.ZalsalorMailViewFile, form.Bounds, Versions.GetAssemblyVersion());
            fvsettings = FormViewSettings.Load();

            if (fvsettings != null)
            {
                // A saved version that is empty or differs from the running assembly version makes
                // the cache file in AppData be deleted, so older cached data is not reused.
                if (fvsettings.Version == string.Empty || fvsettings.Version != Versions.GetAssemblyVersion())
                {
                    System.IO.File.Delete(
                        System.IO.Path.Combine(AppData.Directory, Properties.Settings.Default.CacheFileName));
                }
                if (!fvsettings.FormBounds.IsEmpty)
                {
                    form.Bounds = fvsettings.FormBounds;
                    // Manual start position is needed, or the saved bounds would be overridden by
                    // the default placement.
                    form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    EnsureWithinScreenBounds(form);
                }
            }
            form.FormClosing += (sender, e) =>
                                    {
                                        // Rename threads are closed only on OK; other close
                                        // results leave them running.
                                        if (form.DialogResult == DialogResult.OK)
                                        {
                                            m_view.CloseAllOpenRenameThreads();
                                        }
                                        // Bounds are saved on every close, whatever the dialog
                                        // result.
                                        try
                                        {
                                            FormViewSettings fvs = new FormViewSettings("SelectMatter", form.Bounds,
                                                                                        Versions.GetAssemblyVersion());
                                            fvs.Save();
                                        }
                                        catch (System.IO.IOException)
                                        {
                                            // ignore failed show locations
                                        }
                                    };

            return form;
        }

        /// <summary>
        ///   Ensures the form is within screen bounds, if not it sets the location of the form to the windows default
        /// </summary>
        /// <param name = "form">The current form</param>
        private void EnsureWithinScreenBounds(System.Windows.Forms.Form form)
        {
            // VirtualScreen spans all monitors, so a form saved on a monitor that is no longer
            // attached, or placed partly off every screen, falls back to the Windows default
            // bounds.
            bool withinBounds = SystemInformation.VirtualScreen.Contains(form.DesktopBounds);
            if (!withinBounds)
            {
                form.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
            }
        }

        void ToolStrip_ViewStateChanged(object sender, EventArgs e)
        {
            this.CurrentScope = m_view.ToolStrip.ViewState;
            this.ShowTargets(m_view.ToolStrip.ViewState, m_view.ToolStrip.QueryText);
            // The grid caption reads Client only for the Clients scope; every other scope shows
            // Matter.
            m_view.TargetGrid.Text = m_view.ToolStrip.ViewState == Scope.Clients ? Properties.Resources.Client : Properties.Resources.Matter;
        }

        /// <summary>
        /// Starts at Recent and follows view-state changes, so ReloadControls can repeat the last
        /// scope.
        /// </summary>
        Scope CurrentScope = Scope.Recent;

        void ShowTargets(Scope scope, string queryText)
        {
            lock (this)
            {
                // The local holds this search's own thread so the UI callback can compare it with
                // the field, which a newer search overwrites.
                Thread search = null;
                search = m_showTargetsThread = new Thread(() =>
                                                    {
                                                        Trace.WriteLine("ShowTargets started");

                                                        // Reset while this search runs and set in finally,
                                                        // so it is signaled again after success, abort or
                                                        // endpoint failure.
                                                        m_showTargetsEnded.Reset();
                                                        try
                                                        {
                                                            ITarget[] rows = null;
                                                            m_view.Safe(() =>
                                                            {
                                                                // ToArray runs the query here on the background
                                                                // thread, and the grid then receives a fixed array.
                                                                rows = m_model.FindMatters(scope, queryText).Select(x => new Target(x)).ToArray();
                                                            });

                                                            m_view.SafeInvoke(() =>
                                                                                {
                                                                                    // A later search has started: its rows are shown, not these.
                                                                                    if (search != m_showTargetsThread)
                                                                                        return;
                                                                                    if (m_view.MainControl.Cursor == Cursors.AppStarting)
                                                                                        m_view.MainControl.Cursor = Cursors.Default;

                                                                                    m_view.TargetGrid.Items = rows;
                                                                                });
                                                        }
                                                        catch (ThreadAbortException) {}
                                                        catch (EndpointNotFoundException ex)
                                                        {
                                                            Ralberel.Zalsalor.Repository.Diagnostics.Log.Error(ex);
                                                            // When the service endpoint cannot be reached, the
                                                            // error is logged and the tool strip switches to its
                                                            // company view; other exceptions are not caught
                                                            // here.
                                                            m_view.ToolStrip.ShowCompanyView();
                                                        }
                                                        finally
                                                        {
                                                            m_showTargetsEnded.Set();
                                                            Trace.WriteLine("ShowTargets stopped");
                                                        }

                                                    }) { IsBackground = true, Priority = ThreadPriority.BelowNormal, Name = "FindMatters" };
                m_showTargetsThread.Start();
            }
        }

        void ToolStrip_QueryTextChanged(object sender, EventArgs e)
        {
            ShowTargets(m_view.ToolStrip.ViewState, m_view.ToolStrip.QueryText);
        }

        void ToolStrip_Help(object sender, EventArgs e)
        {
            ShowHelp();
        }

        void ShowHelp()
        {
            using (var form = new ContainerForm(new AboutView(Properties.Resources.AboutText))
            {
                ShowOK = false,
                Text = Properties.Resources.About,
                ShowInTaskbar = false,
                Icon = Resources.help24.ToIcon(),
                StartPosition = FormStartPosition.CenterParent
            })
            {
                var scaling = form.CurrentAutoScaleDimensions;
                // Scales relative to auto-scale dimensions of 6 by 13: at 6x13 the factor is 1,
                // giving 490x260; at 12x26 it is 2, giving 980x520.
                var factor = new PointF(scaling.Width / 6f, form.CurrentAutoScaleDimensions.Height / 13f);
                form.Width = (int)(490f * factor.X);
                form.Height = (int)(260f * factor.Y);
                // The scaled size is also the minimum, so the about box cannot shrink below it.
                form.MinimumSize = form.Size;

                form.ShowDialog(m_view);
            }
        }

        public ISelectMatterView View
        {
            get { return m_view; }
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        /// <summary>
        /// Has the EventHandler signature so it can be attached to an event; it repeats the current
        /// scope with an empty query, not the tool strip's query text.
        /// </summary>
        internal void ReloadControls(object sender, EventArgs e)
        {
            ShowTargets(CurrentScope, "");

        }

        #endregion
    }
}
