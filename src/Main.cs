/*
 * Reads the water level and flow from the form, charts each against its term breakpoints,
 * fuzzifies both into small, medium and large degrees, aggregates them into nine rule degrees and
 * activates each by the chosen method and coefficient, listing every stage in listBox1. The
 * accumulation and defuzzification buttons both rerun that calculation and pass its nine activated
 * degrees, with λ, to Accumulation before opening a result window. Rule conclusions come from the
 * shared Program.dataRules, and an exception from any of these steps is shown in a message box
 * rather than escaping the click handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Fuzzy_control_system {
  /// <summary>
  /// Takes the water level and the flow and runs them step by step through fuzzification,
  /// aggregation, activation, accumulation and defuzzification, showing each stage's result.
  /// </summary>
  public class Main : Form
  {
    /// <summary>
    /// Indexed like the fuzzified lists, so term i labels degree i of the level and of the flow.
    /// </summary>
    private static readonly string[] terms = { "малый", "средний", "большой" };
    // The eight breakpoints in the order Fuzzify reads them: low 0-1, medium 2-5, high 6-7. The
    // flow uses the same ones as AccumulationForm.
    private double[] levelParams = { 1.5, 3, 1.5, 3, 6, 7.5, 6, 7.5 };
    private double[] flowParams = { 0.2, 0.25, 0.2, 0.25, 0.35, 0.4, 0.35, 0.4 };
    private ChartBuilder chartBuilder = new ChartBuilder();
    private Fuzzification fuzzification = new Fuzzification();
    private Aggregation aggregation = new Aggregation();
    private FlowLayoutPanel flowLayoutPanel1;
    private NumericUpDown numericUpDownLevel;
    private NumericUpDown numericUpDownFlow;
    private NumericUpDown numericUpDownCoefficient;
    private NumericUpDown numericUpDownLambda;
    private ComboBox comboBoxActivation;
    private ComboBox comboBoxAccumulation;
    private ComboBox comboBoxDefuzzification;
    private Button buttonCalculate;
    private Button buttonAccumulation;
    private Button buttonDefuzzification;
    private Chart chartLevel;
    private Chart chartFlow;
    private ListBox listBox1;

    public Main()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Charts and fuzzifies both inputs, aggregates and activates the nine rules, lists the degrees
    /// of every stage and returns the activated ones in rule order.
    /// </summary>
    private List<double> Calculate()
    {
      double level = (double)numericUpDownLevel.Value;
      double flow = (double)numericUpDownFlow.Value;
      // The current input is appended as a ninth value after the eight breakpoints, so the chart
      // gets both in one array; the 0 to 9 and 0 to 0.5 ranges match the inputs' maxima.
      chartBuilder.GenerateChart(chartLevel, 0, 9, levelParams.Concat(new[] { level }).ToArray(), "уровень");
      chartBuilder.GenerateChart(chartFlow, 0, 0.5, flowParams.Concat(new[] { flow }).ToArray(), "расход");

      // A level of 2.5 falls between the breakpoints 1.5 and 3, giving small (3 − 2.5) / (3 − 1.5)
      // = 0.333 and medium 0.667; a flow of 0.22 gives small 0.6 and medium 0.4.
      List<double> fuzziLevel = fuzzification.Fuzzify(level, levelParams);
      List<double> fuzziFlow = fuzzification.Fuzzify(flow, flowParams);
      // Cleared first so each run replaces the listing: two input lines, then one line per rule.
      listBox1.Items.Clear();
      listBox1.Items.Add("Уровень: " + string.Join(", ", terms.Select((term, i) => $"{term} {fuzziLevel[i]:0.###}")));
      listBox1.Items.Add("Расход: " + string.Join(", ", terms.Select((term, i) => $"{term} {fuzziFlow[i]:0.###}")));

      List<double> aggregated = aggregation.Aggregate(fuzziLevel, fuzziFlow);
      // Built on every run so that a changed coefficient takes effect.
      Activation activation = new Activation((double)numericUpDownCoefficient.Value);
      // An empty method text, when nothing is chosen, makes Activate throw, which the callers'
      // catch turns into a message. With Prod and coefficient 0.5, rule 2's degree 0.333 becomes
      // 0.167.
      List<double> activated = aggregated.Select(degree => activation.Activate(comboBoxActivation.Text, degree)).ToList();
      for (int i = 0; i < activated.Count; i++)
      {
        // i / 3 walks the level terms from small up and 2 − i % 3 walks the flow terms from large
        // down, so rule 6 (i = 5) reads level средний and flow малый.
        listBox1.Items.Add($"Правило {i + 1}: уровень {terms[i / 3]}, расход {terms[2 - i % 3]} → {Program.dataRules[i]}; " +
          $"агрегация {aggregated[i]:0.###}, активизация {activated[i]:0.###}");
      }
      return activated;
    }

    /// <summary>
    /// Accumulates the activated rules into the slow, medium and fast terms and opens the result
    /// chart, which also defuzzifies it when a method is given.
    /// </summary>
    private void ShowAccumulation(string defuzzificationMethod)
    {
      try
      {
        Accumulation accumulation = new Accumulation((double)numericUpDownLambda.Value);
        // Calling Calculate here refreshes the charts and listing from the current inputs before
        // accumulating.
        List<double> result = accumulation.Accumulate(Calculate(), comboBoxAccumulation.Text);
        // A new window opens on each click; earlier ones stay open.
        new AccumulationForm(result, defuzzificationMethod).Show();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    private void buttonCalculate_Click(object sender, EventArgs e)
    {
      try
      {
        Calculate();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    private void buttonAccumulation_Click(object sender, EventArgs e)
    {
      // Passing null opens the accumulated result without a defuzzified value.
      ShowAccumulation(null);
    }

    private void buttonDefuzzification_Click(object sender, EventArgs e)
    {
      ShowAccumulation(comboBoxDefuzzification.Text);
    }

    private void InitializeComponent()
    {
      ChartArea chartArea1 = new ChartArea();
      ChartArea chartArea2 = new ChartArea();
      Legend legend1 = new Legend();
      Legend legend2 = new Legend();
      this.flowLayoutPanel1 = new FlowLayoutPanel();
      this.numericUpDownLevel = new NumericUpDown();
      this.numericUpDownFlow = new NumericUpDown();
      this.numericUpDownCoefficient = new NumericUpDown();
      this.numericUpDownLambda = new NumericUpDown();
      this.comboBoxActivation = new ComboBox();
      this.comboBoxAccumulation = new ComboBox();
      this.comboBoxDefuzzification = new ComboBox();
      this.buttonCalculate = new Button();
      this.buttonAccumulation = new Button();
      this.buttonDefuzzification = new Button();
      this.chartLevel = new Chart();
      this.chartFlow = new Chart();
      this.listBox1 = new ListBox();
      this.flowLayoutPanel1.SuspendLayout();
      ((ISupportInitialize)(this.numericUpDownLevel)).BeginInit();
      ((ISupportInitialize)(this.numericUpDownFlow)).BeginInit();
      ((ISupportInitialize)(this.numericUpDownCoefficient)).BeginInit();
      ((ISupportInitialize)(this.numericUpDownLambda)).BeginInit();
      ((ISupportInitialize)(this.chartLevel)).BeginInit();
      ((ISupportInitialize)(this.chartFlow)).BeginInit();
      this.SuspendLayout();
      // 
      // numericUpDownLevel: the water level, 0 to 9
      // 
      this.numericUpDownLevel.DecimalPlaces = 2;
      this.numericUpDownLevel.Increment = 0.1M;
      this.numericUpDownLevel.Maximum = 9M;
      this.numericUpDownLevel.Name = "numericUpDownLevel";
      // 
      // numericUpDownFlow: the flow, 0 to 0.5
      // 
      this.numericUpDownFlow.DecimalPlaces = 3;
      this.numericUpDownFlow.Increment = 0.01M;
      this.numericUpDownFlow.Maximum = 0.5M;
      this.numericUpDownFlow.Name = "numericUpDownFlow";
      // 
      // numericUpDownCoefficient: the activation coefficient
      // 
      this.numericUpDownCoefficient.DecimalPlaces = 2;
      this.numericUpDownCoefficient.Increment = 0.1M;
      this.numericUpDownCoefficient.Maximum = 1M;
      this.numericUpDownCoefficient.Name = "numericUpDownCoefficient";
      this.numericUpDownCoefficient.Value = 1M;
      // 
      // numericUpDownLambda: λ of the λ-sums
      // 
      this.numericUpDownLambda.DecimalPlaces = 2;
      this.numericUpDownLambda.Increment = 0.1M;
      this.numericUpDownLambda.Maximum = 1M;
      this.numericUpDownLambda.Name = "numericUpDownLambda";
      this.numericUpDownLambda.Value = 0.5M;
      // 
      // comboBoxActivation, comboBoxAccumulation, comboBoxDefuzzification: the methods, spelt as
      // Activation, Accumulation and Defuzzification take them
      // 
      this.comboBoxActivation.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBoxActivation.Items.AddRange(new object[] { "Min", "Prod", "Average" });
      this.comboBoxActivation.Name = "comboBoxActivation";
      this.comboBoxActivation.Width = 200;
      this.comboBoxAccumulation.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBoxAccumulation.Items.AddRange(new object[] {
        "Максимальное объединение", "Алгебраическое объединение", "Граничное объединение", "Драстическое объединение", "λ-суммы" });
      this.comboBoxAccumulation.Name = "comboBoxAccumulation";
      this.comboBoxAccumulation.Width = 200;
      this.comboBoxDefuzzification.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBoxDefuzzification.Items.AddRange(new object[] {
        "Центр тяжести", "Центр площади", "Левого модального значения", "Правого модального значения" });
      this.comboBoxDefuzzification.Name = "comboBoxDefuzzification";
      this.comboBoxDefuzzification.Width = 200;
      // 
      // buttonCalculate, buttonAccumulation, buttonDefuzzification
      // 
      this.buttonCalculate.Name = "buttonCalculate";
      this.buttonCalculate.Size = new Size(200, 25);
      this.buttonCalculate.Text = "Рассчитать";
      this.buttonCalculate.Click += new EventHandler(this.buttonCalculate_Click);
      this.buttonAccumulation.Name = "buttonAccumulation";
      this.buttonAccumulation.Size = new Size(200, 25);
      this.buttonAccumulation.Text = "Аккумуляция";
      this.buttonAccumulation.Click += new EventHandler(this.buttonAccumulation_Click);
      this.buttonDefuzzification.Name = "buttonDefuzzification";
      this.buttonDefuzzification.Size = new Size(200, 25);
      this.buttonDefuzzification.Text = "Дефаззификация";
      this.buttonDefuzzification.Click += new EventHandler(this.buttonDefuzzification_Click);
      // 
      // flowLayoutPanel1: the inputs, each under its caption, and the buttons
      // 
      this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
      this.flowLayoutPanel1.WrapContents = false;
      this.flowLayoutPanel1.Controls.Add(new Label { Text = "Уровень воды (0–9)", AutoSize = true });
      this.flowLayoutPanel1.Controls.Add(this.numericUpDownLevel);
      this.flowLayoutPanel1.Controls.Add(new Label { Text = "Расход (0–0,5)", AutoSize = true });
      this.flowLayoutPanel1.Controls.Add(this.numericUpDownFlow);
      this.flowLayoutPanel1.Controls.Add(new Label { Text = "Коэффициент активизации", AutoSize = true });
      this.flowLayoutPanel1.Controls.Add(this.numericUpDownCoefficient);
      this.flowLayoutPanel1.Controls.Add(new Label { Text = "λ для λ-суммы", AutoSize = true });
      this.flowLayoutPanel1.Controls.Add(this.numericUpDownLambda);
      this.flowLayoutPanel1.Controls.Add(new Label { Text = "Метод активизации", AutoSize = true });
      this.flowLayoutPanel1.Controls.Add(this.comboBoxActivation);
      this.flowLayoutPanel1.Controls.Add(new Label { Text = "Метод аккумуляции", AutoSize = true });
      this.flowLayoutPanel1.Controls.Add(this.comboBoxAccumulation);
      this.flowLayoutPanel1.Controls.Add(new Label { Text = "Метод дефаззификации", AutoSize = true });
      this.flowLayoutPanel1.Controls.Add(this.comboBoxDefuzzification);
      this.flowLayoutPanel1.Controls.Add(this.buttonCalculate);
      this.flowLayoutPanel1.Controls.Add(this.buttonAccumulation);
      this.flowLayoutPanel1.Controls.Add(this.buttonDefuzzification);
      this.flowLayoutPanel1.Location = new Point(12, 12);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new Size(215, 420);
      // 
      // chartLevel, chartFlow
      // 
      chartArea1.Name = "ChartArea1";
      this.chartLevel.ChartAreas.Add(chartArea1);
      legend1.Name = "Legend1";
      this.chartLevel.Legends.Add(legend1);
      this.chartLevel.Location = new Point(240, 12);
      this.chartLevel.Name = "chartLevel";
      this.chartLevel.Size = new Size(370, 260);
      chartArea2.Name = "ChartArea1";
      this.chartFlow.ChartAreas.Add(chartArea2);
      legend2.Name = "Legend1";
      this.chartFlow.Legends.Add(legend2);
      this.chartFlow.Location = new Point(620, 12);
      this.chartFlow.Name = "chartFlow";
      this.chartFlow.Size = new Size(370, 260);
      // 
      // listBox1: the degrees of every stage
      // 
      this.listBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.listBox1.HorizontalScrollbar = true;
      this.listBox1.Location = new Point(240, 280);
      this.listBox1.Name = "listBox1";
      this.listBox1.Size = new Size(750, 200);
      // 
      // Main
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(1002, 492);
      this.Controls.Add(this.flowLayoutPanel1);
      this.Controls.Add(this.chartLevel);
      this.Controls.Add(this.chartFlow);
      this.Controls.Add(this.listBox1);
      this.Name = "Main";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Нечёткая система управления уровнем воды";
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      ((ISupportInitialize)(this.numericUpDownLevel)).EndInit();
      ((ISupportInitialize)(this.numericUpDownFlow)).EndInit();
      ((ISupportInitialize)(this.numericUpDownCoefficient)).EndInit();
      ((ISupportInitialize)(this.numericUpDownLambda)).EndInit();
      ((ISupportInitialize)(this.chartLevel)).EndInit();
      ((ISupportInitialize)(this.chartFlow)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
