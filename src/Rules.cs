/*
 * Lets the user pick a conclusion letter for each of the nine rules in a grid whose rows are level
 * terms and whose columns are flow terms, both from small to large. Box i sits in column 3 − i % 3
 * and gets TabIndex i / 3 · 3 + 2 − i % 3, so tabbing still runs left to right. OK stays disabled
 * until every box has a choice.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Fuzzy_control_system {
  /// <summary>
  /// Sets the conclusion of each of the nine rules to М, С or Б and writes it into
  /// Program.dataRules. Rule i joins level term i / 3 with flow term i % 3 counted from large down
  /// to small, the order of Aggregation.Aggregate.
  /// </summary>
  public class Rules : Form
  {
    private static readonly string[] terms = { "малый", "средний", "большой" };
    private ComboBox[] comboBoxes = new ComboBox[9];
    private TableLayoutPanel tableLayoutPanel1;
    private Label labelLetters;
    private Button buttonOK;
    private Button buttonCancel;

    public Rules()
    {
      InitializeComponent();
    }

    private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      buttonOK.Enabled = comboBoxes.All(comboBox => comboBox.SelectedIndex >= 0);
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      for (int i = 0; i < comboBoxes.Length; i++)
      {
        // Only the first character of each choice is stored, the letter that Main prints beside
        // each rule.
        Program.dataRules[i] = ((string)comboBoxes[i].SelectedItem)[0];
      }
      this.DialogResult = DialogResult.OK;
    }

    private void InitializeComponent()
    {
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.labelLetters = new Label();
      this.buttonOK = new Button();
      this.buttonCancel = new Button();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1: a row for each level term, a column for each flow term
      // 
      this.tableLayoutPanel1.ColumnCount = 4;
      this.tableLayoutPanel1.RowCount = 4;
      for (int i = 0; i < 4; i++)
      {
        this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
        this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
      }
      this.tableLayoutPanel1.Controls.Add(new Label { Text = "Уровень \\ расход", AutoSize = true }, 0, 0);
      for (int i = 0; i < 3; i++)
      {
        this.tableLayoutPanel1.Controls.Add(new Label { Text = terms[i], AutoSize = true }, i + 1, 0);
        this.tableLayoutPanel1.Controls.Add(new Label { Text = terms[i], AutoSize = true }, 0, i + 1);
      }
      for (int i = 0; i < 9; i++)
      {
        this.comboBoxes[i] = new ComboBox();
        this.comboBoxes[i].DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxes[i].Items.AddRange(new object[] { "М", "С", "Б" });
        this.comboBoxes[i].Name = "comboBox" + (i + 1);
        this.comboBoxes[i].TabIndex = i / 3 * 3 + 2 - i % 3;
        this.comboBoxes[i].Width = 80;
        this.comboBoxes[i].SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
        this.tableLayoutPanel1.Controls.Add(this.comboBoxes[i], 3 - i % 3, i / 3 + 1);
      }
      this.tableLayoutPanel1.Location = new Point(12, 12);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.Size = new Size(420, 140);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // labelLetters
      // 
      this.labelLetters.AutoSize = true;
      this.labelLetters.Location = new Point(12, 165);
      this.labelLetters.Name = "labelLetters";
      this.labelLetters.Text = "М — медленно, С — средне, Б — быстро";
      // 
      // buttonOK
      // 
      this.buttonOK.Enabled = false;
      this.buttonOK.Location = new Point(256, 190);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new Size(80, 25);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = DialogResult.Cancel;
      this.buttonCancel.Location = new Point(352, 190);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new Size(80, 25);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Отмена";
      // 
      // Rules
      // 
      this.AcceptButton = this.buttonOK;
      this.CancelButton = this.buttonCancel;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(444, 227);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this.labelLetters);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Rules";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Правила";
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
