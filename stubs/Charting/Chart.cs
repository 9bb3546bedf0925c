// Stand-in for the chart control of System.Windows.Forms.DataVisualization, which Mono only ships
// as an empty shell. It holds just the types and members Er8Utility uses, and draws plainly: the
// plot area, both axes with their titles and their Minimum and Maximum as labels, and each
// series' points as a line. It repaints whenever points are added or removed.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, DashDot, Solid }
    public enum AxisEnabled { Auto, True, False }
    public enum DateTimeIntervalType { Auto, Milliseconds }
    public enum ChartColorPalette { None, Berry }
    public enum SeriesChartType { Line, StepLine }
    public enum ChartValueType { Auto, Double }
    public enum MarkerStyle { None }
    public enum IntervalAutoMode { FixedCount, VariableCount }

    /// <summary>
    /// A list that reports every change, so the chart can repaint.
    /// </summary>
    public class ChartCollection<T> : Collection<T>
    {
        internal Action<T> Added = item => { };
        internal Action Changed = () => { };

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Added(item);
            Changed();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Added(item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }
    }

    public class SeriesCollection : ChartCollection<Series>
    {
        public Series this[string name]
        {
            // A name that is not in the collection throws InvalidOperationException from First
            // here, where the library throws ArgumentException.
            get { return this.First(s => s.Name == name); }
        }

        public Series Add(string name)
        {
            var series = new Series { Name = name };
            Add(series);
            return series;
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        public ChartCollection<ChartArea> ChartAreas { get; } = new ChartCollection<ChartArea>();
        public ChartCollection<Legend> Legends { get; } = new ChartCollection<Legend>();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public ChartCollection<Title> Titles { get; } = new ChartCollection<Title>();
        public Color BorderlineColor { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public ChartColorPalette Palette { get; set; }

        public Chart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            ChartAreas.Changed = Series.Changed = Invalidate;
            Series.Added = series => series.Points.Changed = Invalidate;
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            if (BorderlineDashStyle != ChartDashStyle.NotSet)
                g.DrawRectangle(new Pen(BorderlineColor), 0, 0, Width - 1, Height - 1);
            if (ChartAreas.Count == 0)
                return;

            // Only the first chart area is drawn, and every series goes into it whatever its
            // ChartArea says. Titles and Legends are never drawn here, unlike in the library.
            var area = ChartAreas[0];
            var plot = new Rectangle(70, 10, Math.Max(1, Width - 90), Math.Max(1, Height - 55));
            var points = Series.SelectMany(s => s.Points).ToList();
            double xMin, xMax, yMin, yMax;
            Limits(area.AxisX, points.Select(p => p.XValue), out xMin, out xMax);
            Limits(area.AxisY, points.SelectMany(p => p.YValues), out yMin, out yMax);
            Func<double, float> toX = x => (float)(plot.Left + (x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> toY = y => (float)(plot.Bottom - (y - yMin) / (yMax - yMin) * plot.Height);

            var font = Font;
            var text = new SolidBrush(ForeColor);
            g.DrawLine(new Pen(Color.Black, area.AxisX.LineWidth), plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            g.DrawLine(new Pen(Color.Black, area.AxisY.LineWidth), plot.Left, plot.Top, plot.Left, plot.Bottom);
            // Only Minimum and Maximum get labels here. Interval, IsLogarithmic and MajorGrid are
            // ignored, where the library labels each interval, draws grid lines and can use a log
            // scale.
            if (area.AxisX.LabelStyle.Enabled)
            {
                g.DrawString(area.AxisX.Label(xMin), font, text, plot.Left, plot.Bottom + 3);
                var max = area.AxisX.Label(xMax);
                g.DrawString(max, font, text, plot.Right - g.MeasureString(max, font).Width, plot.Bottom + 3);
            }
            if (area.AxisY.LabelStyle.Enabled)
            {
                var min = area.AxisY.Label(yMin);
                var max = area.AxisY.Label(yMax);
                g.DrawString(min, font, text, plot.Left - g.MeasureString(min, font).Width - 2, plot.Bottom - font.Height);
                g.DrawString(max, font, text, plot.Left - g.MeasureString(max, font).Width - 2, plot.Top);
            }
            var xTitle = area.AxisX.Title ?? "";
            g.DrawString(xTitle, font, text, plot.Left + (plot.Width - g.MeasureString(xTitle, font).Width) / 2, plot.Bottom + 3 + font.Height);
            var yTitle = area.AxisY.Title ?? "";
            var state = g.Save();
            g.TranslateTransform(2, plot.Top + (plot.Height + g.MeasureString(yTitle, font).Width) / 2);
            g.RotateTransform(-90);
            g.DrawString(yTitle, font, text, 0, 0);
            g.Restore(state);

            g.SetClip(plot);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (var series in Series.Where(s => s.Points.Count > 1))
            {
                var line = series.Points.Select(p => new PointF(toX(p.XValue), toY(p.YValues[0]))).ToArray();
                // Every series is drawn as a straight blue line two pixels wide, whatever its
                // ChartType or the Palette. The library draws StepLine series as steps and colours
                // each series from the palette.
                g.DrawLines(new Pen(Color.Blue, 2), line);
            }
        }

        /// <summary>
        /// The axis' own Minimum and Maximum where they are set, else the range of the values.
        /// </summary>
        private static void Limits(Axis axis, IEnumerable<double> values, out double min, out double max)
        {
            var list = values.Where(v => !double.IsNaN(v)).DefaultIfEmpty(0).ToList();
            // An unset limit takes the exact smallest or largest value, where the library rounds
            // automatic axis limits out to round numbers.
            min = double.IsNaN(axis.Minimum) ? list.Min() : axis.Minimum;
            max = double.IsNaN(axis.Maximum) ? list.Max() : axis.Maximum;
            if (max <= min)
                max = min + 1;
        }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisX2 { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
        /// <summary>
        /// Cursor settings are only stored here. This stub gives no cursor, selection or zoom,
        /// which the library offers when IsUserEnabled or IsUserSelectionEnabled is set.
        /// </summary>
        public Cursor CursorX { get; } = new Cursor();
        public Cursor CursorY { get; } = new Cursor();
        public int BorderWidth { get; set; }

        public ChartArea() { }

        public ChartArea(string name)
        {
            Name = name;
        }
    }

    public class Axis
    {
        public string Title { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public bool IsLogarithmic { get; set; }
        public int LineWidth { get; set; } = 1;
        public AxisEnabled Enabled { get; set; }
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();

        internal string Label(double value)
        {
            return value.ToString(string.IsNullOrEmpty(LabelStyle.Format) ? "G4" : LabelStyle.Format, CultureInfo.InvariantCulture);
        }
    }

    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public string Format { get; set; }
    }

    public class Grid
    {
        public Color LineColor { get; set; }
    }

    public class Cursor
    {
        public int LineWidth { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
        public Color LineColor { get; set; }
        public Color SelectionColor { get; set; }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    public class Title
    {
        public string Name { get; set; }
        public ContentAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public bool Visible { get; set; }
    }

    public class Series
    {
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public bool IsVisibleInLegend { get; set; }
        public Color BorderColor { get; set; }
        public Color LabelBackColor { get; set; }
        public Color MarkerBorderColor { get; set; }
        public int MarkerBorderWidth { get; set; }
        public Color MarkerColor { get; set; }
        public ChartCollection<DataPoint> Points { get; } = new ChartCollection<DataPoint>();
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public Color BackImageTransparentColor { get; set; }
        public int BorderWidth { get; set; }
        public Color Color { get; set; }
        public Color MarkerColor { get; set; }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }
    }
}
