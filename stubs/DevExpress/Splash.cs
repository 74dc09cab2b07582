// Stand-in for DevExpress.XtraSplashScreen and DevExpress.XtraWaitForm (DevExpress WinForms 16.1): wait forms shown as
// modeless top-most windows over the parent form; calls from other threads are queued (BeginInvoke) to the thread that made the
// manager, and a show from another thread returns once the form is up, or after ShowTimeout when that thread has stopped
// (program closing); a closed parent gets no new wait form. A wait form is disposed, not closed: Mono ignores Close on a
// window that a modal dialog opened meanwhile has disabled.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    public class WaitForm : DevExpress.XtraEditors.XtraForm
    {
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
        }
        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
        protected override bool ShowWithoutActivation { get { return true; } }
    }
}

namespace DevExpress.XtraSplashScreen
{
    using DevExpress.XtraWaitForm;

    public class SplashScreenManager
    {
        private readonly Form parent;
        private readonly Type waitFormType;
        private readonly Control marshal = new Control();
        private WaitForm form; // touched on the manager's thread only
        private volatile bool visible; // as the callers asked: set at once, while the form itself follows on the UI thread

        public SplashScreenManager(Form parent, Type waitFormType, bool useFadeIn, bool useFadeOut)
        {
            this.parent = parent;
            this.waitFormType = waitFormType;
            IntPtr h = marshal.Handle; // binds the manager to the creating (UI) thread
        }

        /// <summary>Milliseconds the wait form stays after CloseWaitForm.</summary>
        public int ClosingDelay { get; set; }
        public bool IsSplashFormVisible { get { return visible; } }

        private const int ShowTimeout = 3000;

        private IAsyncResult OnUiThread(Action action)
        {
            if (marshal.InvokeRequired) return marshal.BeginInvoke(action);
            action();
            return null;
        }

        public void ShowWaitForm()
        {
            visible = true;
            IAsyncResult shown = OnUiThread(() =>
            {
                if (form != null || parent.IsDisposed) return;
                var f = (WaitForm)Activator.CreateInstance(waitFormType);
                f.StartPosition = FormStartPosition.Manual;
                f.Show();
                Place(f);
                form = f;
            });
            if (shown != null) shown.AsyncWaitHandle.WaitOne(ShowTimeout);
        }

        /// <summary>Centres the wait form over the parent, or the screen while the parent is not seen.</summary>
        private void Place(Form f)
        {
            Rectangle area = parent.Visible && parent.Opacity > 0 && parent.Width > 0
                ? parent.Bounds : Screen.PrimaryScreen.WorkingArea;
            f.Location = new Point(area.X + (area.Width - f.Width) / 2, area.Y + (area.Height - f.Height) / 2);
            f.BringToFront();
        }

        public void CloseWaitForm()
        {
            visible = false;
            OnUiThread(() =>
            {
                WaitForm f = form;
                form = null;
                if (f == null) return;
                if (ClosingDelay <= 0) { f.Dispose(); return; }
                var t = new Timer { Interval = ClosingDelay };
                t.Tick += (s, e) => { t.Dispose(); f.Dispose(); };
                t.Start();
            });
        }

        public void SetWaitFormCaption(string caption) { OnUiThread(() => { if (form != null) { form.SetCaption(caption); Place(form); } }); }
    }
}
