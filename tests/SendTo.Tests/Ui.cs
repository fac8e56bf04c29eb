using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using Xunit;

namespace SendTo.Tests
{
    /// <summary>
    /// Runs a job on an STA thread and plays a user's steps on its open forms: each step is tried
    /// on a timer until it answers true, then the next one.
    /// </summary>
    internal static class Ui
    {
        public static void Run(Action job, params Func<Form[], bool>[] steps)
        {
            Exception error = null;
            var done = 0;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
                    if (done < steps.Length && steps[done](forms))
                        done++;
                };
                timer.Start();
                try
                {
                    job();
                }
                catch (Exception e)
                {
                    error = e;
                }
                timer.Stop();
            });
            thread.SetApartmentState(ApartmentState.STA);
            // The program runs in a Danish office: dates are typed and read as da-DK.
            thread.CurrentCulture = new System.Globalization.CultureInfo("da-DK");
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the job did not end; steps done: " + done + "; open: " +
                string.Join(" | ", Application.OpenForms.Cast<Form>().Select(f => f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)))));
            if (error != null)
                throw new Exception("the job failed", error);
            Assert.Equal(steps.Length, done);
        }

        /// <summary>
        /// The user's steps in Send To's dialog: search for one matter, pick its row, choose the
        /// document type, describe each file by its row, then the extra steps, or OK.
        /// </summary>
        public static Func<Form[], bool>[] ChooseMatter(string query, string matterNo, string documentType, Func<int, string> describe, params Func<SelectTargetView, Form[], bool>[] more)
        {
            SelectTargetView view = null;
            IEnumerable<ITarget> before = null;
            return new Func<Form[], bool>[]
            {
                forms =>
                {
                    // The first search, of the empty query, is let end first.
                    view = forms.Select(f => Find<SelectTargetView>(f)).FirstOrDefault(v => v != null);
                    if (view == null || !view.TargetGrid.Items.Any())
                        return false;
                    // A change starts a search: the rows shown until it ends are the last dialog's.
                    if (view.ToolStrip.ViewState != Scope.AllMatters || view.ToolStrip.QueryText != query)
                        before = view.TargetGrid.Items;
                    view.ToolStrip.ViewState = Scope.AllMatters;
                    view.ToolStrip.QueryText = query;
                    return true;
                },
                forms =>
                {
                    var rows = view.TargetGrid.Items.Cast<ITarget<SearchResult>>().ToArray();
                    if (view.TargetGrid.Items == before || rows.Length != 1 || rows[0].Item.MatterNo != matterNo)
                        return false;
                    view.TargetGrid.SelectedRowIndex = 0;
                    return true;
                },
                forms =>
                {
                    // The rows of the last dialog show first; a search that ends after the pick
                    // replaces them and drops the choice: pick again.
                    if (view.TargetGrid.SelectedItem == null)
                        view.TargetGrid.SelectedRowIndex = 0;
                    if (!view.Metadata.Items.Any())
                        return false;
                    view.Metadata.Items.First(x => x.Name == "Dokumenttype").Value = documentType;
                    foreach (DataGridViewRow row in Find<DataGridView>(view, "Descriptions").Rows)
                        row.Cells[1].Value = describe(row.Index);
                    return more.Length > 0 || Click(forms, "OK");
                }
            }.Concat(more.Select(step => (Func<Form[], bool>)(forms => step(view, forms)))).ToArray();
        }

        public static T Find<T>(Control parent, string name = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                var found = child as T;
                if (found != null && (name == null || found.Name == name))
                    return found;
                found = Find<T>(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static bool Click(Form[] forms, string button)
        {
            var found = forms.Select(f => Find<Button>(f, button)).FirstOrDefault(b => b != null && b.Visible);
            if (found != null)
                found.PerformClick();
            return found != null;
        }

        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string TempFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "sendto-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
