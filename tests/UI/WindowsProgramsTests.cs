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
            return Process.GetProcesses().Where(p => { try { return p.ProcessName == "xcalc"; } catch { return false; } }).Select(p => p.Id).ToArray();
        }

        [Fact]
        public void CalculatorButton_StartsTheCalculatorWithoutWaiting()
        {
            string launchers = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/WindowsPrograms"));
            Environment.SetEnvironmentVariable("PATH", launchers + ":" + Environment.GetEnvironmentVariable("PATH"));
            string tel = NewShop();
            MainForm main = null;
            Assert.Equal(DialogResult.Yes, LogIn(() => main = new MainForm(), tel));
            using (main)
            {
                int[] before = Calculators();
                var watch = Stopwatch.StartNew();
                Get<BarButtonItem>(main, "btnCalculator").PerformClick();
                Assert.True(watch.ElapsedMilliseconds < 5000);
                int[] started = { };
                for (int i = 0; i < 150 && started.Length == 0; i++, Thread.Sleep(100))
                    started = Calculators().Except(before).ToArray();
                Assert.NotEmpty(started);
                foreach (int id in started) Process.GetProcessById(id).Kill();
            }
        }
    }
}
