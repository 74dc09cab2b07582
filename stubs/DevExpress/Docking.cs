// Stand-in for DevExpress.XtraBars.Docking2010 and its Views / Views.Tabbed (DevExpress WinForms 16.1):
// each document is a Form hosted (TopLevel false) in a page of a TabControl; the "×" at the right of the tabs closes
// the active page after DocumentClosing has had its say.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking2010
{
    public class DocumentManager : Component, ISupportInitialize
    {
        private Form mdiParent;
        private BaseView view;
        public DocumentManager(IContainer container) { ViewCollection = new List<BaseView>(); container?.Add(this); }
        public object MenuManager { get; set; }
        public List<BaseView> ViewCollection { get; private set; }
        public Form MdiParent { get { return mdiParent; } set { mdiParent = value; Attach(); } }
        public BaseView View { get { return view; } set { view = value; Attach(); } }

        private void Attach()
        {
            if (mdiParent == null || view == null || view.Host.Parent == mdiParent) return;
            mdiParent.Controls.Add(view.Host);
            // The tabs take the room left by the ribbon; the form's MDI area is not used.
            mdiParent.Load += (s, e) =>
            {
                foreach (Control c in mdiParent.Controls) if (c is MdiClient) c.Visible = false;
                view.Host.BringToFront();
            };
        }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public class BaseDocument
    {
        private string caption = "";
        internal TabPage Page;
        public object Tag { get; set; }
        public Control Control { get; internal set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; if (Page != null) Page.Text = caption; } }
    }

    public class DocumentCancelEventArgs : CancelEventArgs
    {
        public DocumentCancelEventArgs(BaseDocument document) { Document = document; }
        public BaseDocument Document { get; private set; }
    }
    public delegate void DocumentCancelEventHandler(object sender, DocumentCancelEventArgs e);

    public abstract class BaseView : Component, ISupportInitialize
    {
        internal abstract Control Host { get; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class Document : BaseDocument { }

    public class RootContainer
    {
        public object Element { get; set; }
    }

    public class TabbedViewController
    {
        private readonly TabbedView view;
        internal TabbedViewController(TabbedView view) { this.view = view; }
        public bool Activate(BaseDocument document) { return view.Activate(document); }
        public bool Close(BaseDocument document) { return view.Close(document); }
        /// <summary>Closes every document that does not refuse; false when one stays.</summary>
        public bool CloseAll()
        {
            bool all = true;
            foreach (var d in new List<BaseDocument>(view.Documents)) all &= view.Close(d);
            return all;
        }
    }

    public class TabbedView : BaseView
    {
        private readonly Panel host = new Panel { Dock = DockStyle.Fill };
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly List<BaseDocument> documents = new List<BaseDocument>();

        public TabbedView(IContainer container)
        {
            container?.Add(this);
            Controller = new TabbedViewController(this);
            RootContainer = new RootContainer();
            var close = new Label { Text = "×", Size = new Size(20, 20), TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
            host.Resize += (s, e) => close.Location = new Point(host.Width - close.Width - 2, 0);
            close.Click += (s, e) => { if (ActiveDocument != null) Close(ActiveDocument); };
            host.Controls.Add(tabs);
            host.Controls.Add(close);
            close.BringToFront();
        }

        internal override Control Host { get { return host; } }
        public TabbedViewController Controller { get; private set; }
        public RootContainer RootContainer { get; private set; }
        public DefaultBoolean EnableFreeLayoutMode { get; set; }
        public IList<BaseDocument> Documents { get { return documents.AsReadOnly(); } }
        public BaseDocument ActiveDocument { get { return documents.Find(d => d.Page == tabs.SelectedTab); } }
        public event DocumentCancelEventHandler DocumentClosing;

        /// <summary>Shows the form as a new tab and activates it.</summary>
        public BaseDocument AddDocument(Form form)
        {
            var doc = new Document { Control = form, Page = new TabPage(form.Text) };
            doc.Caption = form.Text;
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            doc.Page.Controls.Add(form);
            documents.Add(doc);
            tabs.TabPages.Add(doc.Page);
            tabs.SelectedTab = doc.Page;
            // Mono raises Shown at once but Load only once the page exists: show the form when the page is created.
            if (doc.Page.Created || host.Parent == null) form.Show();
            else
            {
                EventHandler created = null;
                created = (s, e) =>
                {
                    doc.Page.HandleCreated -= created;
                    doc.Page.BeginInvoke((Action)(() => { if (!form.IsDisposed) form.Show(); }));
                };
                doc.Page.HandleCreated += created;
            }
            return doc;
        }

        internal bool Activate(BaseDocument document)
        {
            if (document == null || !documents.Contains(document)) return false;
            tabs.SelectedTab = document.Page;
            document.Control.Focus();
            return true;
        }

        /// <summary>Asks DocumentClosing; unless cancelled, removes the tab and disposes its form.</summary>
        internal bool Close(BaseDocument document)
        {
            if (document == null || !documents.Contains(document)) return false;
            var e = new DocumentCancelEventArgs(document);
            DocumentClosing?.Invoke(this, e);
            if (e.Cancel) return false;
            documents.Remove(document);
            // Select a neighbour (none for the last page) and take the focus out of the page first: Mono's
            // TabControl fails when the selected page is removed while it holds the focus.
            int i = tabs.TabPages.IndexOf(document.Page);
            if (tabs.SelectedTab == document.Page) tabs.SelectedIndex = tabs.TabCount == 1 ? -1 : i > 0 ? i - 1 : 1;
            if (document.Page.ContainsFocus) tabs.Focus();
            tabs.TabPages.Remove(document.Page);
            document.Control.Dispose();
            document.Page.Dispose();
            return true;
        }
    }
}
