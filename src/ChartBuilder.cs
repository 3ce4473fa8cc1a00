using System;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

namespace Fuzzy_control_system {
  /// <summary>
  /// Draws the three membership shapes on a chart and can also mark an input value.
  /// </summary>
  class ChartBuilder
  {
    public void GenerateChart(Chart chart, double xAxismin, double xAxismax, double[] Params, string type) {
      // Existing series are removed, so any series the caller wants must be added after this call.
      chart.Series.Clear(); // Удаление всех существующих графиков
      // Установка минимальных и максимальных значений на осях Y и X графика

      chart.ChartAreas[0].AxisY.Minimum = 0; // Установка минимального значения по оси Y
      chart.ChartAreas[0].AxisY.Maximum = 1; // Установка максимального значения по оси Y
      // The Y axis always spans 0 to 1, which is the range of membership degrees.
      chart.ChartAreas[0].AxisY.Interval = Math.Round((double) 1/6); // Установка интервала между метками по оси Y

      // Установка минимального и максимального значений по оси X и интервала между метками
      if (type == "уровень") {
        chart.ChartAreas[0].AxisX.Minimum = 0;
        chart.ChartAreas[0].AxisX.Maximum = 9;
        chart.ChartAreas[0].AxisX.Interval = 1.5; // Установка интервала между метками по оси X
      }
      else {
        chart.ChartAreas[0].AxisX.Minimum = 0;
        chart.ChartAreas[0].AxisX.Maximum = 0.5;
        chart.ChartAreas[0].AxisX.Interval = 0.1;
      }
      
      // Добавление графиков
      AddSeriesToChart(chart, "Z-линейная", xAxismin, xAxismax, Params[0], Params[1], ZLinearFunction);      
      // The trapezoid gets its own breakpoints in place of the axis range, because its points come
      // only from Params 2-5.
      AddSeriesToChart(chart, "Трапециевидная", Params[2], Params[3], Params[4], Params[5], TrapezoidalFunction);
      AddSeriesToChart(chart, "S-линейная", xAxismin, xAxismax, Params[6], Params[7], SLinearFunction);

      // Добавление введённого пользователем значения, если оно передано
      if (Params.Length == 9) {
        AddCurrentRateValue(chart, Params[8], "Текущее значение");
      }
    }

    // Добавление графиков
    private void AddSeriesToChart(Chart chart, string seriesName, double xAxismin, double xAxismax, double start, double end,
                              Func<double, double, double, double, List<double[]>> function) 
    {
      Series series = new Series(seriesName)
      {
        ChartType = SeriesChartType.Line,
        BorderWidth = 2
      };

      var points = function(xAxismin, xAxismax, start, end);
      foreach (var point in points)
      {
        series.Points.AddXY(point[0], point[1]);
      }

      chart.Series.Add(series);
    }

    // Добавление графиков
    private void AddSeriesToChart(Chart chart, string seriesName, double[] xValues,
                                  Func<double, double, double, double, List<double[]>> function) 
    {
      Series series = new Series(seriesName)
      {
        ChartType = SeriesChartType.Line,
      };

      // xValues needs at least four items.
      var points = function(xValues[0], xValues[1], xValues[2], xValues[3]);
      foreach (var point in points)
      {
        series.Points.AddXY(point[0], point[1]);
      }

      chart.Series.Add(series);
    }

    // Функция применяется для генерации точек Z-линейной функции
    // Принимает значения нижней границы графика xMin и верхней xMax, и значения start и end для того, чтобы определить, где должна применяться функция
    // То есть ниже start принимает 1, а выше end  принимает 0
    private List<double[]> ZLinearFunction(double xMin, double xMax, double min, double max) {
      // The shape is 1 from xMin to min, falls to 0 at max, and stays 0 out to xMax.
      List<double[]> points = new List<double[]>();      
      points.Add(new double[] {xMin, 1});  // Добавление первого значения для графика
      points.Add(new double[] {min, 1});
      points.Add(new double[] {max, 0});
      points.Add(new double[] {xMax, 0});  // Добавление последнего значения для графика

      return points;      
    }

    // Функция применяется для генерации точек в трапециевидной функции
    // Принимает четыре точки (min, mid1, mid2, max)
    // mid1 и mid2 - это точки, в которых происходит наклон
    private List<double[]> TrapezoidalFunction(double min, double mid1, double mid2, double max) {
      List<double[]> points = new List<double[]>();      
      points.Add(new double[] {min, 0});      
      points.Add(new double[] {mid1, 1});
      points.Add(new double[] {mid2, 1});
      points.Add(new double[] {max, 0});
      // Repeating the first point closes the trapezoid along the baseline.
      points.Add(new double[] {min, 0});      

      return points;      
    }

    // Функция применяется для генерации точек S-линейной функции
    // Принимает значения нижней границы графика xMin и верхней xMax, и значения start и end для того, чтобы определить, где должна применяться функция
    // То есть ниже start принимает 0, а выше end принимает 1
    private List<double[]> SLinearFunction(double xMin, double xMax, double min, double max) {
      List<double[]> points = new List<double[]>();            
      // Points go from xMax down to xMin. The line series draws them in that order.
      points.Add(new double[] {xMax, 1});  // Добавление последнего значения для графика
      points.Add(new double[] {max, 1});
      points.Add(new double[] {min, 0});    
      points.Add(new double[] {xMin, 0});
      return points;      
    }

    // Функция добавляет введённое пользователем значение как вертикальную линию на график
    public void AddCurrentRateValue(Chart chart, double currentRate, string seriesName)
    {
      Series series = new Series(seriesName)
      {
        ChartType = SeriesChartType.Line,
        Color = System.Drawing.Color.Blue,
        BorderWidth = 4
      };

      // The two points share an x value, which makes a vertical line from 0 to 1.
      series.Points.AddXY(currentRate, 0); // Добавление начальной точки
      series.Points.AddXY(currentRate, 1); // Добавление конечной точки
      chart.Series.Add(series);
    }
  }
}
