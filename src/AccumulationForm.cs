/*
 * Shows three fuzzy output degrees (low, medium and high) as one clipped outline drawn over the
 * graphs of the three terms, and can also defuzzify that outline. The constructor first draws the
 * fixed graphs through ChartBuilder. AddAccumulatedOutline then picks one of eight cases by which
 * degrees are zero, finds the outline's corner points with FindXForY and adds them as a blue
 * series. When a method name is given, the same points and their heights go to Defuzzification.
 * Its result is drawn as a green vertical line and shown in a message box.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Fuzzy_control_system {
  public class AccumulationForm : Form
  {
    private Defuzzification defuzzification;
    private ChartBuilder chartBuilder;
    /// <summary>
    /// Heights of the outline points, matched by index to valuesX; both lists are filled only in a
    /// branch that defuzzifies.
    /// </summary>
    private List<double> membershipDegrees;
    private List<double> activatedResults;
    private List<double> valuesX;
    private TableLayoutPanel tableLayoutPanel1;
    private Chart chart1;
    private IContainer components = null;

    /// <summary>
    /// This constructor leaves the chart with its placeholder series and all fuzzy fields null.
    /// </summary>
    public AccumulationForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// listResult must hold at least three degrees, read as low, medium and high. A non-null method
    /// turns on defuzzification and renames the window; otherwise the title stays Form3.
    /// </summary>
    public AccumulationForm(List<double> listResult, string method = null)
    {
      InitializeComponent();

      if (method != null)
      {
        this.Text = "Деффазификация";
      }

      defuzzification = new Defuzzification();
      activatedResults = listResult;
            // These are the break points in the order ChartBuilder expects. The Z edge falls from
            // 1 at 0.2 to 0 at 0.25. The trapezoid rises from 0.2 to 0.25 and falls from 0.35 to
            // 0.4. The S edge rises from 0.35 to 0.4. With only eight values, ChartBuilder draws
            // no current-value line.
            double[] levelsParams = { 0.2, 0.25, 0.2, 0.25, 0.35, 0.4, 0.35, 0.4 };

            chartBuilder = new ChartBuilder();
      // The x range 0 to 0.5 must agree with the fixed 0 and 0.5 endpoints that
      // AddAccumulatedOutline puts on the outline.
      chartBuilder.GenerateChart(chart1, 0, 0.5, levelsParams, "приток");
      // GenerateChart has already cleared the designer series and added named ones; this removes
      // the legend box that would list them.
      chart1.Legends.Clear();
      AddAccumulatedOutline(listResult, levelsParams, method);
    }

    /// <summary>
    /// Returns x1 + y / slope, the x where the line through (x1, y1) and (x2, y2) reaches height y;
    /// every call passes y1 = 0. Example: y = 0.5 on the edge from (0.2, 0) to (0.25, 1) gives
    /// slope 20 and x = 0.225. With x2 below x1 the slope is negative, so the edge from (0.25, 0)
    /// to (0.2, 1) gives 0.225 too.
    /// </summary>
    private double FindXForY(double y, double x1, double y1, double x2, double y2)
    {
      double k = (y2 - y1) / (x2 - x1);
      return x1 + (y / k);
    }

    /// <summary>
    /// Each series is built locally and added to chart1 only in the branch that fills it.
    /// </summary>
    private void AddAccumulatedOutline(List<double> values, double[] levelParams, string method = null)
    {
      Series series = new Series
      {
        ChartType = SeriesChartType.Line,
        Color = Color.Blue,
        BorderWidth = 3
      };

      Series defuzzSeries = new Series
      {
        ChartType = SeriesChartType.Line,
        Color = Color.Green,
        BorderWidth = 3
      };

      // The branches cover every zero/non-zero pattern of values[0..2], so exactly one runs. When
      // all three are zero, nothing is drawn or defuzzified and no message appears.
      if (values[0] == 0 && values[1] == 0 && values[2] == 0) { }
      else if (values[0] != 0 && values[1] != 0 && values[2] != 0)
      {
        // The step from one height to the next follows the rising edge of the later term. x1 and
        // x2 lie on the medium rising edge at the low and medium heights; x3 and x4 lie on the S
        // edge at the medium and high heights.
        double x1 = FindXForY(values[0], levelParams[2], 0, levelParams[3], 1);
        double x2 = FindXForY(values[1], levelParams[2], 0, levelParams[3], 1);
        double x3 = FindXForY(values[1], levelParams[6], 0, levelParams[7], 1);
        double x4 = FindXForY(values[2], levelParams[6], 0, levelParams[7], 1);

        // The points run left to right from the axis start 0 to its end 0.5.
        series.Points.AddXY(0, values[0]);
        series.Points.AddXY(x1, values[0]);
        series.Points.AddXY(x2, values[1]);
        series.Points.AddXY(x3, values[1]);
        series.Points.AddXY(x4, values[2]);
        series.Points.AddXY(0.5, values[2]);
        chart1.Series.Add(series);

        if (method != null)
        {
          // These are the same six points as the blue line, index for index.
          valuesX = new List<double> {0, x1, x2, x3, x4, 0.5};
          membershipDegrees = new List<double> {values[0], values[0], values[1], values[1], values[2], values[2]};
          double defuzzRes = defuzzification.Defuzzify(valuesX, membershipDegrees, method);
          // The crisp result becomes a vertical line across the full y range 0 to 1.
          defuzzSeries.Points.AddXY(defuzzRes, 0);
          defuzzSeries.Points.AddXY(defuzzRes, 1);
          chart1.Series.Add(defuzzSeries);
          MessageBox.Show($"Результат деффазификации методом {method} : {defuzzRes}");
        }
      }
      else if (values[0] != 0 && values[1] == 0 && values[2] == 0)
      {
        // x1 lies on the falling Z edge, with zero at levelParams[1] and one at levelParams[0], so
        // the points run right to left back to the axis start.
        double x1 = FindXForY(values[0], levelParams[1], 0, levelParams[0], 1);
        series.Points.AddXY(levelParams[1], 0);
        series.Points.AddXY(x1, values[0]);
        series.Points.AddXY(0, values[0]);
        chart1.Series.Add(series);

        if (method != null)
        {
          // The lists keep the same right-to-left order as the drawn points.
          valuesX = new List<double> {levelParams[1], x1, 0};
          membershipDegrees = new List<double> {0, values[0], values[0]};
          double defuzzRes = defuzzification.Defuzzify(valuesX, membershipDegrees, method);
          defuzzSeries.Points.AddXY(defuzzRes, 0);
          defuzzSeries.Points.AddXY(defuzzRes, 1);
          chart1.Series.Add(defuzzSeries);
          MessageBox.Show($"Результат деффазификации методом {method} : {defuzzRes}");
        }
      }
      else if (values[0] == 0 && values[1] != 0 && values[2] == 0)
      {
        // The trapezoid is cut at values[1]; x3 uses its falling edge, with levelParams[5] as the
        // zero point. For values[1] = 0.5 the flat top runs from 0.225 to 0.375.
        double x2 = FindXForY(values[1], levelParams[2], 0, levelParams[3], 1);
        double x3 = FindXForY(values[1], levelParams[5], 0, levelParams[4], 1);
        series.Points.AddXY(levelParams[2], 0);
        series.Points.AddXY(x2, values[1]);
        series.Points.AddXY(x3, values[1]);
        series.Points.AddXY(levelParams[5], 0);
        chart1.Series.Add(series);

        if (method != null)
        {
          valuesX = new List<double> {levelParams[2], x2, x3, levelParams[5]};
          membershipDegrees = new List<double> {0, values[1], values[1], 0};
          double defuzzRes = defuzzification.Defuzzify(valuesX, membershipDegrees, method);
          defuzzSeries.Points.AddXY(defuzzRes, 0);
          defuzzSeries.Points.AddXY(defuzzRes, 1);
          chart1.Series.Add(defuzzSeries);
          MessageBox.Show($"Результат деффазификации методом {method} : {defuzzRes}");
        }
      }
      else if (values[0] == 0 && values[1] == 0 && values[2] != 0)
      {
        // x2 is where the S edge reaches values[2]; the flat top then runs on to the axis end 0.5.
        double x2 = FindXForY(values[2], levelParams[6], 0, levelParams[7], 1);
        series.Points.AddXY(levelParams[6], 0);
        series.Points.AddXY(x2, values[2]);
        series.Points.AddXY(0.5, values[2]);
        chart1.Series.Add(series);

        if (method != null)
        {
          valuesX = new List<double> {levelParams[6], x2, 0.5};
          membershipDegrees = new List<double> {0, values[2], values[2]};
          double defuzzRes = defuzzification.Defuzzify(valuesX, membershipDegrees, method);
          defuzzSeries.Points.AddXY(defuzzRes, 0);
          defuzzSeries.Points.AddXY(defuzzRes, 1);
          chart1.Series.Add(defuzzSeries);
          MessageBox.Show($"Результат деффазификации методом {method} : {defuzzRes}");
        }
      }
      else if (values[0] != 0 && values[1] != 0 && values[2] == 0)
      {
        // This starts like the three-term case but ends by falling along the medium edge to zero
        // at levelParams[5].
        double x1 = FindXForY(values[0], levelParams[2], 0, levelParams[3], 1);
        double x2 = FindXForY(values[1], levelParams[2], 0, levelParams[3], 1);
        double x3 = FindXForY(values[1], levelParams[5], 0, levelParams[4], 1);
        series.Points.AddXY(0, values[0]);
        series.Points.AddXY(x1, values[0]);
        series.Points.AddXY(x2, values[1]);
        series.Points.AddXY(x3, values[1]);
        series.Points.AddXY(levelParams[5], 0);
        chart1.Series.Add(series);

        if (method != null)
        {
          valuesX = new List<double> {0, x1, x2, x3, levelParams[5]};
          membershipDegrees = new List<double> {values[0], values[0], values[1], values[1], 0};
          double defuzzRes = defuzzification.Defuzzify(valuesX, membershipDegrees, method);
          defuzzSeries.Points.AddXY(defuzzRes, 0);
          defuzzSeries.Points.AddXY(defuzzRes, 1);
          chart1.Series.Add(defuzzSeries);
          MessageBox.Show($"Результат деффазификации методом {method} : {defuzzRes}");
        }
      }
      else if (values[0] != 0 && values[1] == 0 && values[2] != 0)
      {
        // With no medium degree the outline drops to zero between the low and high terms.
        double x2 = FindXForY(values[0], levelParams[1], 0, levelParams[0], 1);
        double x3 = FindXForY(values[2], levelParams[6], 0, levelParams[7], 1);
        series.Points.AddXY(0, values[0]);
        series.Points.AddXY(x2, values[0]);
        // Both zero points are kept, so the gap between the low and high terms lies on the axis
        // and is passed to Defuzzify with degree 0.
        series.Points.AddXY(levelParams[1], 0);
        series.Points.AddXY(levelParams[6], 0);
        series.Points.AddXY(x3, values[2]);
        series.Points.AddXY(0.5, values[2]);
        chart1.Series.Add(series);

        if (method != null)
        {
          valuesX = new List<double> {0, x2, levelParams[1], levelParams[6], x3, 0.5};
          membershipDegrees = new List<double> {values[0], values[0], 0, 0, values[2], values[2]};
          double defuzzRes = defuzzification.Defuzzify(valuesX, membershipDegrees, method);
          defuzzSeries.Points.AddXY(defuzzRes, 0);
          defuzzSeries.Points.AddXY(defuzzRes, 1);
          chart1.Series.Add(defuzzSeries);
          MessageBox.Show($"Результат деффазификации методом {method} : {defuzzRes}");
        }
      }
      else if (values[0] == 0 && values[1] != 0 && values[2] != 0)
      {
        // The outline rises from zero at levelParams[2] along the medium edge, then steps up to
        // values[2] along the S edge.
        double x2 = FindXForY(values[1], levelParams[2], 0, levelParams[3], 1);
        double x3 = FindXForY(values[1], levelParams[6], 0, levelParams[7], 1);
        double x4 = FindXForY(values[2], levelParams[6], 0, levelParams[7], 1);
        series.Points.AddXY(levelParams[2], 0);
        series.Points.AddXY(x2, values[1]);
        series.Points.AddXY(x3, values[1]);
        series.Points.AddXY(x4, values[2]);
        series.Points.AddXY(0.5, values[2]);
        chart1.Series.Add(series);

        if (method != null)
        {
          valuesX = new List<double> {levelParams[2], x2, x3, x4, 0.5};
          membershipDegrees = new List<double> {0, values[1], values[1], values[2], values[2]};
          double defuzzRes = defuzzification.Defuzzify(valuesX, membershipDegrees, method);
          defuzzSeries.Points.AddXY(defuzzRes, 0);
          defuzzSeries.Points.AddXY(defuzzRes, 1);
          chart1.Series.Add(defuzzSeries);
          MessageBox.Show($"Результат деффазификации методом {method} : {defuzzRes}");
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Places the chart in one anchored table cell, with a chart area, a legend and a placeholder
    /// series that GenerateChart later clears. The window opens centred and cannot shrink below 816
    /// by 489.
    /// </summary>
    private void InitializeComponent()
    {
      ChartArea chartArea1 = new ChartArea();
      Legend legend1 = new Legend();
      Series series1 = new Series();
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.chart1 = new Chart();
      this.tableLayoutPanel1.SuspendLayout();
      ((ISupportInitialize)(this.chart1)).BeginInit();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this.tableLayoutPanel1.Controls.Add(this.chart1, 0, 0);
      this.tableLayoutPanel1.Location = new Point(12, 12);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      this.tableLayoutPanel1.Size = new Size(776, 426);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // chart1
      // 
      this.chart1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
      chartArea1.Name = "ChartArea1";
      this.chart1.ChartAreas.Add(chartArea1);
      legend1.Name = "Legend1";
      this.chart1.Legends.Add(legend1);
      this.chart1.Location = new Point(3, 3);
      this.chart1.Name = "chart1";
      series1.ChartArea = "ChartArea1";
      series1.Legend = "Legend1";
      series1.Name = "Series1";
      this.chart1.Series.Add(series1);
      this.chart1.Size = new Size(770, 420);
      this.chart1.TabIndex = 0;
      this.chart1.Text = "chart1";
      // 
      // AccumulationForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(800, 450);
      this.Controls.Add(this.tableLayoutPanel1);
      this.MinimumSize = new Size(816, 489);
      this.Name = "AccumulationForm";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Form3";
      this.tableLayoutPanel1.ResumeLayout(false);
      ((ISupportInitialize)(this.chart1)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
