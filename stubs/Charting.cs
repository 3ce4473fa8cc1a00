// A stand-in for the chart control of System.Windows.Forms.DataVisualization, which Mono does not
// implement (its Chart.BeginInit throws). It has only the members that src/ calls and draws each
// series as a line through its points. On Windows the project builds against the real control.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting {
  public enum SeriesChartType { Line }

  public class Axis
  {
    public double Minimum { get; set; }
    public double Maximum { get; set; }
    public double Interval { get; set; }
  }

  public class ChartArea
  {
    public string Name { get; set; }
    public Axis AxisX { get; } = new Axis();
    public Axis AxisY { get; } = new Axis();
  }

  public class Legend
  {
    public string Name { get; set; }
  }

  public class DataPoint
  {
    public DataPoint(double xValue, double yValue)
    {
      XValue = xValue;
      YValues = new[] { yValue };
    }

    public double XValue { get; }
    public double[] YValues { get; }
  }

  public class DataPointCollection : Collection<DataPoint>
  {
    public void AddXY(double xValue, double yValue)
    {
      Add(new DataPoint(xValue, yValue));
    }
  }

  public class Series
  {
    public Series() { }

    public Series(string name)
    {
      Name = name;
    }

    public string Name { get; set; }
    public SeriesChartType ChartType { get; set; }
    public Color Color { get; set; }
    public int BorderWidth { get; set; } = 1;
    public string ChartArea { get; set; }
    public string Legend { get; set; }
    public DataPointCollection Points { get; } = new DataPointCollection();
  }

  /// <summary>
  /// Repaints the chart that owns it whenever an item is added or the collection is cleared.
  /// </summary>
  public class ChartElementCollection<T> : Collection<T>
  {
    private readonly Control owner;

    internal ChartElementCollection(Control owner)
    {
      this.owner = owner;
    }

    protected override void InsertItem(int index, T item)
    {
      base.InsertItem(index, item);
      owner.Invalidate();
    }

    protected override void ClearItems()
    {
      base.ClearItems();
      owner.Invalidate();
    }
  }

  public class Chart : Control, ISupportInitialize
  {
    private static readonly Color[] palette = { Color.RoyalBlue, Color.OrangeRed, Color.SeaGreen, Color.DarkViolet, Color.Goldenrod };

    public Chart()
    {
      ChartAreas = new ChartElementCollection<ChartArea>(this);
      Legends = new ChartElementCollection<Legend>(this);
      Series = new ChartElementCollection<Series>(this);
      BackColor = Color.White;
      DoubleBuffered = true;
      ResizeRedraw = true;
    }

    public ChartElementCollection<ChartArea> ChartAreas { get; }
    public ChartElementCollection<Legend> Legends { get; }
    public ChartElementCollection<Series> Series { get; }

    public void BeginInit() { }

    public void EndInit() { }

    /// <summary>
    /// Scales the first chart area's axes, Minimum to Maximum, onto the control, labels them every
    /// Interval (a fifth of the range where it is 0, as the real control picks one itself), and
    /// draws each series through its points in its colour and width.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      Rectangle area = new Rectangle(45, 10, Width - 60, Height - 40);
      if (ChartAreas.Count == 0 || area.Width <= 0 || area.Height <= 0)
        return;
      Axis axisX = ChartAreas[0].AxisX;
      Axis axisY = ChartAreas[0].AxisY;
      if (axisX.Maximum <= axisX.Minimum || axisY.Maximum <= axisY.Minimum)
        return;

      PointF ToScreen(double x, double y) => new PointF(
        area.Left + (float)((x - axisX.Minimum) / (axisX.Maximum - axisX.Minimum) * area.Width),
        area.Bottom - (float)((y - axisY.Minimum) / (axisY.Maximum - axisY.Minimum) * area.Height));

      Graphics g = e.Graphics;
      g.DrawRectangle(Pens.Black, area);
      for (double x = axisX.Minimum; x <= axisX.Maximum + 1e-9; x += Step(axisX))
      {
        PointF p = ToScreen(x, axisY.Minimum);
        g.DrawString(x.ToString("0.###"), Font, Brushes.Black, p.X - 10, p.Y + 4);
      }
      for (double y = axisY.Minimum; y <= axisY.Maximum + 1e-9; y += Step(axisY))
      {
        PointF p = ToScreen(axisX.Minimum, y);
        g.DrawString(y.ToString("0.###"), Font, Brushes.Black, p.X - 40, p.Y - 7);
      }

      g.SetClip(area);
      for (int i = 0; i < Series.Count; i++)
      {
        Series series = Series[i];
        if (series.Points.Count < 2)
          continue;
        Color color = series.Color.IsEmpty ? palette[i % palette.Length] : series.Color;
        using (Pen pen = new Pen(color, series.BorderWidth))
        using (Brush brush = new SolidBrush(color))
        {
          g.DrawLines(pen, series.Points.Select(p => ToScreen(p.XValue, p.YValues[0])).ToArray());
          if (Legends.Count > 0)
            g.DrawString(series.Name, Font, brush, area.Right - 150, area.Top + 5 + 15 * i);
        }
      }
    }

    private static double Step(Axis axis)
    {
      return axis.Interval > 0 ? axis.Interval : (axis.Maximum - axis.Minimum) / 5;
    }
  }
}
