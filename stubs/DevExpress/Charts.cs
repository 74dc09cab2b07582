// Stand-in for DevExpress.XtraCharts (ChartControl and its series), drawn by System.Windows.Forms.DataVisualization.Charting.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using Ch = System.Windows.Forms.DataVisualization.Charting;

namespace DevExpress.XtraCharts
{
    public enum ViewType { Line, Bar, Pie }

    public class SeriesViewBase { }
    public class LineSeriesView : SeriesViewBase
    {
        internal Series owner;
        public DefaultBoolean MarkerVisibility
        {
            set { owner.ms.MarkerStyle = value == DefaultBoolean.True ? Ch.MarkerStyle.Circle : Ch.MarkerStyle.None; }
        }
    }

    public class ChartTitle
    {
        internal readonly Ch.Title title = new Ch.Title();
        public string Text { get { return title.Text; } set { title.Text = value; } }
        public Font Font { get { return title.Font; } set { title.Font = value; } }
    }

    public class Legend
    {
        internal readonly Ch.Legend legend = new Ch.Legend();
        public string Name { get; set; }
    }

    public class ChartTitleCollection
    {
        readonly ChartControl chart;
        readonly List<ChartTitle> list = new List<ChartTitle>();
        internal ChartTitleCollection(ChartControl chart) { this.chart = chart; }
        public ChartTitle this[int index] { get { return list[index]; } }
        public void AddRange(ChartTitle[] titles)
        {
            foreach (ChartTitle t in titles)
            {
                list.Add(t);
                chart.chart.Titles.Add(t.title);
            }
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
            chart.chart.Series.Add(item.ms);
            chart.Rebind();
        }
        protected override void ClearItems()
        {
            base.ClearItems();
            chart.chart.Series.Clear();
        }
    }

    public class Series
    {
        internal readonly Ch.Series ms = new Ch.Series();
        internal ChartControl chart;
        readonly SeriesViewBase view;
        object dataSource;
        string argumentMember, valueMember;

        public Series(string name, ViewType viewType)
        {
            ms.Name = name;
            ms.ChartType = viewType == ViewType.Line ? Ch.SeriesChartType.Line : viewType == ViewType.Bar ? Ch.SeriesChartType.Column : Ch.SeriesChartType.Pie;
            ms.BorderWidth = 2;
            if (viewType == ViewType.Line)
                view = new LineSeriesView { owner = this };
            else
                view = new SeriesViewBase();
        }

        public string Name { get { return ms.Name; } }
        public SeriesViewBase View { get { return view; } }
        public DefaultBoolean LabelsVisibility
        {
            set
            {
                bool show = value == DefaultBoolean.True;
                if (ms.ChartType == Ch.SeriesChartType.Pie)
                    ms.Label = show ? "#AXISLABEL #PERCENT{P1}" : "";
                else
                    ms.IsValueShownAsLabel = show;
            }
        }
        public object DataSource { get { return dataSource; } set { dataSource = value; Changed(); } }
        public string ArgumentDataMember { get { return argumentMember; } set { argumentMember = value; Changed(); } }
        public string ValueDataMembersSerializable { get { return valueMember; } set { valueMember = value; Changed(); } }

        void Changed() { if (chart != null) chart.Rebind(); }

        /// <summary>The bound rows, or none while the binding is incomplete.</summary>
        internal IEnumerable<DataRow> Rows
        {
            get
            {
                DataTable table = dataSource as DataTable ?? (dataSource as DataView)?.ToTable();
                if (table == null || string.IsNullOrEmpty(argumentMember) || string.IsNullOrEmpty(valueMember)
                    || !table.Columns.Contains(argumentMember) || !table.Columns.Contains(valueMember))
                    return new DataRow[0];
                return table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted);
            }
        }
    }

    /// <summary>
    /// A chart on a DataVisualization chart. Arguments are categories shared by all series, so the
    /// points of every series with the same argument stand at the same place (line charts in
    /// argument order, the others in the order the rows come).
    /// </summary>
    public class ChartControl : Control, ISupportInitialize
    {
        internal readonly Ch.Chart chart = new Ch.Chart();
        readonly Legend legend = new Legend();

        public ChartControl()
        {
            Titles = new ChartTitleCollection(this);
            Series = new SeriesCollection(this);
            chart.Dock = DockStyle.Fill;
            chart.ChartAreas.Add(new Ch.ChartArea());
            chart.ChartAreas[0].AxisX.Interval = 1;
            chart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            chart.Legends.Add(legend.legend);
            Controls.Add(chart);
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

        public void Animate() { chart.Invalidate(); }

        internal void Rebind()
        {
            List<string> arguments = new List<string>();
            foreach (Series s in Series)
                foreach (DataRow row in s.Rows)
                {
                    string argument = string.Format("{0}", row[s.ArgumentDataMember]);
                    if (!arguments.Contains(argument))
                        arguments.Add(argument);
                }
            if (Series.Any(s => s.ms.ChartType == Ch.SeriesChartType.Line))
                arguments.Sort(string.CompareOrdinal);
            foreach (Series s in Series)
            {
                s.ms.Points.Clear();
                foreach (DataRow row in s.Rows)
                {
                    string argument = string.Format("{0}", row[s.ArgumentDataMember]);
                    object value = row[s.ValueDataMembersSerializable];
                    int index = s.ms.Points.AddXY(arguments.IndexOf(argument) + 1, value == DBNull.Value ? 0 : Convert.ToDouble(value));
                    s.ms.Points[index].AxisLabel = argument;
                    s.ms.Points[index].LegendText = argument;
                }
            }
            chart.Invalidate();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
