/*
 * Runs the program's entry point and its upload routine end to end. RunMain finds the non-public
 * static Main by reflection, through a public type of the same assembly, and calls it on a thread
 * of its own. On that thread a repeating timer closes whatever forms are open, so any dialog Main
 * shows ends without a user. The upload test serves a single PUT from a local HttpListener on a
 * free port, then checks the body received and the progress reported.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Xunit;

namespace SendTo.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Runs the program's Main on an STA thread; a timer closes each form it opens.
        /// </summary>
        internal static int RunMain(params string[] args)
        {
            var main = typeof(Ralberel.Zalsalor.Repository.SendTo.Install.SendToShortCut).Assembly
                .GetType("Ralberel.Zalsalor.Repository.SendTo.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var result = 0;
            var thread = new Thread(() =>
            {
                // The timer ticks on this thread's own message loop, modal dialogs included, so
                // every form Main opens is closed within about half a second.
                var timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (s, e) =>
                {
                    // ToArray copies the collection first, because closing a form removes it from
                    // OpenForms while the loop is still walking it.
                    foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
                        form.Close();
                };
                timer.Start();
                result = (int)main.Invoke(null, new object[] { args });
                timer.Stop();
            });
            // Windows Forms controls need a single-threaded apartment, so the thread is made STA
            // before it starts.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The test fails if Main still runs after 60 seconds. result is read only after Join,
            // once the thread has written it.
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)));
            return result;
        }

        [Fact]
        public void NoExistingPathShowsUsageAndReturnsMinusTwo()
        {
            // A fresh GUID under the temp folder names a path that doesn't exist. Main must return
            // -2, and the timer closes any form it shows on the way.
            Assert.Equal(-2, RunMain(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())));
        }

        [Fact]
        public void UploadSendsTheWholeFileAndEndsAt100()
        {
            var file = Path.GetTempFileName();
            // Bytes cycle through 0 to 255, so any lost, added or reordered byte makes the body
            // comparison fail.
            var bytes = Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(file, bytes);
            var port = Ui.FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                byte[] received = null;
                string method = null;
                // Answers exactly one request, keeping its method and whole body, then replies
                // 201. Join below waits for it.
                var server = new Thread(() =>
                {
                    var context = listener.GetContext();
                    method = context.Request.HttpMethod;
                    using (var body = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(body);
                        received = body.ToArray();
                    }
                    context.Response.StatusCode = 201;
                    context.Response.Close();
                });
                server.Start();
                var progress = new System.Collections.Generic.List<int>();
                Process.Upload(file, new Uri("http://127.0.0.1:" + port + "/doc/a.bin"), progress.Add);
                server.Join();
                Assert.Equal("PUT", method);
                Assert.Equal(bytes, received);
                Assert.Equal(100, progress.Last());
                // Progress must never go down: the list has to equal its own sorted copy.
                Assert.Equal(progress.OrderBy(x => x), progress);
            }
        }
    }
}
