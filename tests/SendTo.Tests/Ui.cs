using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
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

        public static string TempFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "sendto-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
