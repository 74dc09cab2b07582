// Stand-in for DevExpress.XtraCharts (ChartControl and its series), drawn by ZedGraph
// (Mono's System.Windows.Forms.DataVisualization only throws NotImplementedException).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using ZedGraph;

namespace DevExpress.XtraCharts
{
    public enum ViewType { Line, Bar, Pie }

    public class SeriesViewBase { }
    public class LineSeriesView : SeriesViewBase
    {
        internal bool markers;
        /// <summary>
        /// Write-only here, and only DefaultBoolean.True turns the circle markers on; in DevExpress
        /// the setting can also be read back.
        /// </summary>
        public DefaultBoolean MarkerVisibility { set { markers = value == DefaultBoolean.True; } }
    }

    public class ChartTitle
    {
        internal ChartControl chart;
        string text;
        public Font Font { get; set; }
        public string Text { get { return text; } set { text = value; chart?.Rebind(); } }
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    public class ChartTitleCollection : Collection<ChartTitle>
    {
        readonly ChartControl chart;
        internal ChartTitleCollection(ChartControl chart) { this.chart = chart; }
        public void AddRange(ChartTitle[] titles)
        {
            foreach (ChartTitle t in titles)
                Add(t);
        }
        protected override void InsertItem(int index, ChartTitle item)
        {
            base.InsertItem(index, item);
            item.chart = chart;
            chart.Rebind();
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        readonly ChartControl chart;
        internal SeriesCollection(ChartControl chart) { this.chart = chart; }
        protected override void InsertItem(int index, Series item)
        {
            base.InsertItem(index, item);
            item.chart = chart;
            chart.Rebind();
        }
        protected override void ClearItems()
        {
            base.ClearItems();
            chart.Rebind();
        }
    }

    public class Series
    {
        internal ChartControl chart;
        internal readonly ViewType viewType;
        internal bool labels;
        readonly SeriesViewBase view;
        object dataSource;
        string argumentMember, valueMember;

        public Series(string name, ViewType viewType)
        {
            Name = name;
            this.viewType = viewType;
            view = viewType == ViewType.Line ? new LineSeriesView() : new SeriesViewBase();
        }

        public string Name { get; private set; }
        public SeriesViewBase View { get { return view; } }
        /// <summary>
        /// Write-only here, and only DefaultBoolean.True shows value labels; in DevExpress the
        /// setting can also be read back.
        /// </summary>
        public DefaultBoolean LabelsVisibility { set { labels = value == DefaultBoolean.True; Changed(); } }
        public object DataSource { get { return dataSource; } set { dataSource = value; Changed(); } }
        public string ArgumentDataMember { get { return argumentMember; } set { argumentMember = value; Changed(); } }
        public string ValueDataMembersSerializable { get { return valueMember; } set { valueMember = value; Changed(); } }

        void Changed() { chart?.Rebind(); }

        /// <summary>(argument, value) of each bound row; none while the binding is incomplete.</summary>
        internal List<KeyValuePair<string, double>> Points()
        {
            // Only a DataTable or a DataView is read here, and any other source gives no points; a
            // DevExpress chart also binds lists, list sources and other collections.
            DataTable table = dataSource as DataTable ?? (dataSource as DataView)?.ToTable();
            if (table == null || string.IsNullOrEmpty(argumentMember) || string.IsNullOrEmpty(valueMember)
                || !table.Columns.Contains(argumentMember) || !table.Columns.Contains(valueMember))
                return new List<KeyValuePair<string, double>>();
            return table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => new KeyValuePair<string, double>(
                string.Format("{0}", r[argumentMember]), r[valueMember] == DBNull.Value ? 0 : Convert.ToDouble(r[valueMember]))).ToList();
        }
    }

    /// <summary>
    /// A chart on a ZedGraph pane. Arguments are categories shared by all series, so the points of
    /// every series with the same argument stand at the same place: in argument order when a line
    /// series is shown, else in the order the rows come.
    /// </summary>
    public class ChartControl : Control, ISupportInitialize
    {
        static readonly Color[] palette = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.DarkOrange, Color.MediumPurple,
            Color.Goldenrod, Color.Teal, Color.HotPink, Color.SlateGray, Color.YellowGreen, Color.Sienna, Color.CornflowerBlue };
        readonly ZedGraphControl graph = new ZedGraphControl();
        readonly Legend legend = new Legend();
        List<string> arguments = new List<string>();

        public ChartControl()
        {
            Titles = new ChartTitleCollection(this);
            Series = new SeriesCollection(this);
            graph.Dock = DockStyle.Fill;
            graph.IsShowPointValues = true;
            GraphPane pane = graph.GraphPane;
            pane.IsFontsScaled = false;
            pane.XAxis.Title.IsVisible = pane.YAxis.Title.IsVisible = false;
            pane.XAxis.Scale.MajorStep = pane.XAxis.Scale.MinorStep = 1;
            pane.XAxis.ScaleFormatEvent += (p, axis, value, index) =>
                value == Math.Round(value) && value >= 1 && value <= arguments.Count ? arguments[(int)value - 1] : "";
            pane.Legend.Position = LegendPos.Right;
            Controls.Add(graph);
        }

        public ChartTitleCollection Titles { get; private set; }
        public SeriesCollection Series { get; private set; }
        public Legend Legend { get { return legend; } }
        public Series[] SeriesSerializable
        {
            set
            {
                Series.Clear();
                foreach (Series s in value)
                    Series.Add(s);
            }
        }

        /// <summary>
        /// Only repaints the pane here, while the DevExpress chart plays the series' animation.
        /// </summary>
        public void Animate() { graph.Invalidate(); }

        /// <summary>Draws the titles and the bound rows of every series anew.</summary>
        internal void Rebind()
        {
            GraphPane pane = graph.GraphPane;
            pane.Title.Text = string.Join(Environment.NewLine, Titles.Select(t => t.Text ?? ""));
            Font font = Titles.Select(t => t.Font).FirstOrDefault(f => f != null);
            if (font != null)
            {
                pane.Title.FontSpec.Family = font.Name;
                pane.Title.FontSpec.Size = font.SizeInPoints;
            }
            pane.CurveList.Clear();
            pane.GraphObjList.Clear();
            arguments = Series.SelectMany(s => s.Points()).Select(p => p.Key).Distinct().ToList();
            if (Series.Any(s => s.viewType == ViewType.Line))
                arguments.Sort(string.CompareOrdinal);
            int color = 0;
            foreach (Series s in Series)
            {
                List<KeyValuePair<string, double>> points = s.Points();
                if (s.viewType == ViewType.Pie)
                {
                    foreach (KeyValuePair<string, double> p in points)
                        pane.AddPieSlice(p.Value, palette[color++ % palette.Length], 0, p.Key).LabelType = s.labels ? PieLabelType.Name_Percent : PieLabelType.None;
                    continue;
                }
                double[] x = points.Select(p => arguments.IndexOf(p.Key) + 1.0).ToArray();
                double[] y = points.Select(p => p.Value).ToArray();
                Color c = palette[color++ % palette.Length];
                if (s.viewType == ViewType.Bar)
                    pane.AddBar(s.Name, x, y, c).Bar.Fill = new Fill(c);
                else
                {
                    LineItem line = pane.AddCurve(s.Name, x, y, c, ((LineSeriesView)s.View).markers ? SymbolType.Circle : SymbolType.None);
                    line.Line.Width = 2;
                    line.Symbol.Fill = new Fill(c);
                }
                if (s.labels)
                    for (int i = 0; i < x.Length; i++)
                    {
                        TextObj label = new TextObj(y[i].ToString("0.##"), x[i], y[i], CoordType.AxisXYScale, AlignH.Center, AlignV.Bottom);
                        label.FontSpec.Border.IsVisible = label.FontSpec.Fill.IsVisible = false;
                        label.FontSpec.FontColor = c;
                        pane.GraphObjList.Add(label);
                    }
            }
            pane.XAxis.Scale.Min = 0.5;
            pane.XAxis.Scale.Max = arguments.Count + 0.5;
            graph.AxisChange();
            graph.Invalidate();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
