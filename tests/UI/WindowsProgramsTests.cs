/*
 * Checks that the main window's calculator button starts a calculator process and returns at once.
 * The launchers in a stubs folder are put first on PATH. Running calculators are found by scanning
 * /proc for processes whose command name is xcalc. Any started during the test are killed at the
 * end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using UI;
using Xunit;
using static Tests.UI.Fixture;

namespace Tests.UI
{
    [Collection("DataManager")]
    public class WindowsProgramsTests
    {
        static int[] Calculators()
        {
            // read from /proc: Mono's Process.GetProcesses loses sight of some processes for good
            return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(d => d.All(char.IsDigit))
                .Where(d => { try { return File.ReadAllText("/proc/" + d + "/comm").Trim() == "xcalc"; } catch { return false; } }).Select(int.Parse).ToArray();
        }

        [Fact]
        public void CalculatorButton_StartsTheCalculatorWithoutWaiting()
        {
            string launchers = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/WindowsPrograms"));
            // Putting the stubs folder first makes its launchers win over any others of the same
            // name on PATH.
            Environment.SetEnvironmentVariable("PATH", launchers + ":" + Environment.GetEnvironmentVariable("PATH"));
            string tel = NewShop();
            MainForm main = null;
            Assert.Equal(DialogResult.Yes, LogIn(() => main = new MainForm(), tel));
            using (main)
            {
                int[] before = Calculators();
                var watch = Stopwatch.StartNew();
                Get<BarButtonItem>(main, "btnCalculator").PerformClick();
                // The click must return within 5 seconds, so it cannot wait for the calculator to
                // exit.
                Assert.True(watch.ElapsedMilliseconds < 5000);
                int[] started = { };
                // Polls up to 150 times, 100 ms apart (about 15 seconds), for a calculator that
                // was not running before the click.
                for (int i = 0; i < 150 && started.Length == 0; i++, Thread.Sleep(100))
                    started = Calculators().Except(before).ToArray();
                Assert.NotEmpty(started);
                Process.Start("kill", string.Join(" ", started)).WaitForExit();
            }
        }
    }
}
