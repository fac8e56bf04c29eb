using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Mono's drawing libraries are hurt by windows that two tests open on their threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WordAutomation.Tests
{
    /// <summary>
    /// Files for a job, the job run as a COM caller runs it (on an STA thread), and the user's hand in
    /// Word's windows and the dialogs.
    /// </summary>
    internal static class Ui
    {
        public static string TempFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "WordAutomation.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Write(string dir, string name, string text)
        {
            var path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        public static string Template(string dir)
        {
            return Write(dir, "Letter.txt", "Dear { MERGEFIELD Name },\r\nyour matter { MERGEFIELD MatterNo } is filed.\r\n");
        }

        public static string Data(string dir)
        {
            return Write(dir, "Data.csv", "Name;MatterNo\r\nHansen Byg ApS;1000-001\r\nJensen;1000-002\r\n");
        }

        public static string Image(string dir, string name)
        {
            var path = Path.Combine(dir, name);
            using (var bitmap = new Bitmap(210, 297))
                bitmap.Save(path);
            return path;
        }

        public static T Sta<T>(Func<T> job)
        {
            return Begin(job)();
        }

        /// <summary> Starts the job; the function returned waits for its result. </summary>
        public static Func<T> Begin<T>(Func<T> job)
        {
            var result = default(T);
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { result = job(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return () =>
            {
                Assert.True(thread.Join(TimeSpan.FromMinutes(1)), "the job did not end");
                if (error != null)
                    throw new Exception("the job failed", error);
                return result;
            };
        }

        /// <summary> The user types the text into a document's window. </summary>
        public static void Type(Form window, string text)
        {
            window.Invoke(new Action(() => Find<TextBox>(window).Text = text));
        }

        /// <summary> The visible window with this caption, once it shows. </summary>
        public static Form Window(string caption)
        {
            for (var i = 0; i < 100; i++)
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == caption);
                if (form != null)
                    return form;
                Thread.Sleep(100);
            }
            throw new Exception("no window " + caption + "; open: " + string.Join(" | ", Application.OpenForms.Cast<Form>().Select(f => f.Text)));
        }

        public static bool IsOpen(string caption)
        {
            return Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Text == caption);
        }

        /// <summary> The text of a document's window in Word. </summary>
        public static string Text(Form window)
        {
            return (string)window.Invoke(new Func<string>(() => Find<TextBox>(window).Text));
        }

        /// <summary> Clicks a command of a window (a button, a tool), without waiting for what it starts. </summary>
        public static void Press(Form window, string command)
        {
            window.BeginInvoke(new Action(() =>
            {
                var tool = Find<ToolStrip>(window)?.Items.Cast<ToolStripItem>().FirstOrDefault(x => x.Text == command);
                if (tool != null)
                    tool.PerformClick();
                else
                    FindButton(window, command).PerformClick();
            }));
        }

        static Button FindButton(Control parent, string text)
        {
            foreach (Control child in parent.Controls)
            {
                var found = child as Button;
                if (found != null && found.Text.Replace("&", "") == text)
                    return found;
                found = FindButton(child, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                var found = child as T ?? Find<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static void WaitUntil(Func<bool> done, string what)
        {
            for (var i = 0; i < 100 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done(), what);
        }
    }
}
