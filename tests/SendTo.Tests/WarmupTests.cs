/*
 * Checks that the Send To shortcuts are written and removed. One test runs the built program with
 * -warmup as a child mono process in a fresh temporary folder and reads the two .lnk files it
 * leaves there as key=value text lines. The other drives the SendToShortCut installer class
 * in-process, through Install and then either Rollback or Uninstall.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using Ralberel.Zalsalor.Repository.SendTo.Install;
using Xunit;

namespace SendTo.Tests
{
    /// <summary>
    /// The Send To shortcuts: written by -warmup and by the installer class. Mono has no Send To
    /// folder, so they land in the current folder.
    /// </summary>
    public class WarmupTests
    {
        private const string Link = "Zalsalor sag.lnk", UpdateLink = "Zalsalor ny version.lnk";

        /// <summary>
        /// Starts the exe from the test output folder, with the given folder as working directory
        /// so the shortcuts land there. It fails the test if the process runs past 60 seconds and
        /// otherwise returns its exit code, which callers expect to be 0.
        /// </summary>
        private static int Warmup(string folder)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ralberel.Zalsalor.Repository.SendTo.exe");
            using (var process = System.Diagnostics.Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" -warmup") { WorkingDirectory = folder, UseShellExecute = false }))
            {
                Assert.True(process.WaitForExit(60000));
                return process.ExitCode;
            }
        }

        [Fact]
        public void WarmupWritesBothShortcuts_SecondRunLeavesThem()
        {
            var folder = Ui.TempFolder();
            Assert.Equal(0, Warmup(folder));
            var target = "TargetPath=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ralberel.Zalsalor.Repository.SendTo.exe");
            var send = File.ReadAllLines(Path.Combine(folder, Link));
            var update = File.ReadAllLines(Path.Combine(folder, UpdateLink));
            Assert.Contains(target, send);
            Assert.Contains("Arguments=", send);
            Assert.Contains(target, update);
            Assert.Contains("Arguments=-update", update);

            // Overwriting the shortcut with a marker shows whether a second warmup rewrites it:
            // "kept" must survive, and the update shortcut's lines must equal the first run's.
            File.WriteAllText(Path.Combine(folder, Link), "kept");
            Assert.Equal(0, Warmup(folder));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(folder, Link)));
            Assert.Equal(update, File.ReadAllLines(Path.Combine(folder, UpdateLink)));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UninstallAndRollbackRemoveTheShortcuts(bool rollback)
        {
            // The current directory is process-wide, so it is restored in finally even when an
            // assert fails.
            var previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Ui.TempFolder();
            try
            {
                var installer = new SendToShortCut { Context = new InstallContext() };
                var state = new Hashtable();
                installer.Install(state);
                Assert.True(File.Exists(Link) && File.Exists(UpdateLink));
                if (rollback)
                    installer.Rollback(state);
                else
                    installer.Uninstall(state);
                Assert.False(File.Exists(Link) || File.Exists(UpdateLink));
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
        }
    }
}
