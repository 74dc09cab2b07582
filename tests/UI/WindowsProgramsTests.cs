using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UI;
using Xunit;

namespace Tests.UI
{
    public class WindowsProgramsTests
    {
        [Fact]
        public void WinExec_StartsTheCalculatorLauncherWithoutWaiting()
        {
            string launchers = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/WindowsPrograms"));
            Environment.SetEnvironmentVariable("PATH", launchers + ":" + Environment.GetEnvironmentVariable("PATH"));
            var watch = Stopwatch.StartNew();
            Assert.Equal(0, MainForm.WinExec("calc.exe", 1));
            Assert.True(watch.ElapsedMilliseconds < 5000);
            Process calculator = null;
            for (int i = 0; i < 150 && calculator == null; i++, Thread.Sleep(100))
                calculator = Array.Find(Process.GetProcesses(), p => { try { return p.ProcessName == "xcalc"; } catch { return false; } });
            Assert.NotNull(calculator);
            calculator.Kill();
        }
    }
}
