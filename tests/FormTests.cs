using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Fuzzy_control_system;
using Xunit;

// The tests share Program.dataRules and open forms, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fuzzy_control_system.Tests {
  public class FormTests
  {
    private static T Find<T>(Form form, string name) where T : Control
    {
      return (T)form.Controls.Find(name, true).Single();
    }

    [Fact]
    public void RulesOkWritesEachChosenLetterAtItsRuleIndexOnceAllNineAreChosen()
    {
      // Rule i: level term i / 3 from small, flow term i % 3 from large.
      string letters = "МСББСММБС";
      using (Rules rules = new Rules())
      {
        rules.Show();
        Button ok = Find<Button>(rules, "buttonOK");
        TableLayoutPanel table = Find<TableLayoutPanel>(rules, "tableLayoutPanel1");
        ComboBox[] comboBoxes = table.Controls.OfType<ComboBox>().ToArray();
        Assert.Equal(9, comboBoxes.Length);
        foreach (ComboBox comboBox in comboBoxes)
        {
          Assert.False(ok.Enabled);
          // A row for each level term and a column for each flow term, both from small to large.
          TableLayoutPanelCellPosition cell = table.GetPositionFromControl(comboBox);
          comboBox.SelectedItem = letters[(cell.Row - 1) * 3 + 3 - cell.Column].ToString();
        }
        ok.PerformClick();
        Assert.Equal(DialogResult.OK, rules.DialogResult);
        Assert.Equal(letters, new string(Program.dataRules));
      }
    }

    // The first rules give slow 0, medium max(0.167, 0.2) and fast max(0.167, 0.3), clipped onto the
    // flow's terms; the second give no medium degree, so the outline drops to zero between slow and fast.
    [Theory]
    [InlineData("ССБМСБММС", new[] { 0.2, 0, 0.21, 0.2, 0.36, 0.2, 0.365, 0.3, 0.5, 0.3 })]
    [InlineData("ММБМББМММ", new[] { 0, 1.0 / 6, 0.25 - 0.05 / 6, 1.0 / 6, 0.25, 0, 0.35, 0, 0.365, 0.3, 0.5, 0.3 })]
    public void MainListsEveryStageAndOpensTheAccumulatedOutline(string rules, double[] expected)
    {
      CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
      rules.CopyTo(0, Program.dataRules, 0, 9);
      using (Main main = new Main())
      {
        main.Show();
        Find<NumericUpDown>(main, "numericUpDownLevel").Value = 2.5M;
        Find<NumericUpDown>(main, "numericUpDownFlow").Value = 0.22M;
        Find<NumericUpDown>(main, "numericUpDownCoefficient").Value = 0.5M;
        Find<ComboBox>(main, "comboBoxActivation").SelectedItem = "Prod";
        Find<ComboBox>(main, "comboBoxAccumulation").SelectedItem = "Максимальное объединение";

        Find<Button>(main, "buttonCalculate").PerformClick();
        ListBox.ObjectCollection items = Find<ListBox>(main, "listBox1").Items;
        Assert.Equal(11, items.Count);
        Assert.Equal("Уровень: малый 0.333, средний 0.667, большой 0", items[0]);
        Assert.Equal("Расход: малый 0.6, средний 0.4, большой 0", items[1]);
        Assert.Equal($"Правило 2: уровень малый, расход средний → {rules[1]}; агрегация 0.333, активизация 0.167", items[3]);
        Assert.Equal("Правило 6: уровень средний, расход малый → Б; агрегация 0.6, активизация 0.3", items[7]);

        Find<Button>(main, "buttonAccumulation").PerformClick();
        using (Form result = Application.OpenForms.OfType<AccumulationForm>().Single())
        {
          Series outline = Find<Chart>(result, "chart1").Series.Last();
          Assert.Equal(expected.Length / 2, outline.Points.Count);
          for (int i = 0; i < outline.Points.Count; i++)
          {
            Assert.Equal(expected[2 * i], outline.Points[i].XValue, 9);
            Assert.Equal(expected[2 * i + 1], outline.Points[i].YValues[0], 9);
          }
        }
      }
    }
  }
}
