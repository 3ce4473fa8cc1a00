/*
 * Shows the Rules form as a modal dialog and runs the Main form only when that dialog returns OK.
 * dataRules is a shared static array of nine characters.
 */
using System;
using System.Windows.Forms;

namespace Fuzzy_control_system
{
  static class Program
  {
    public static char[] dataRules = new char[9];

    /// <summary>
    /// Главная точка входа для приложения.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Rules rules = new Rules();
      if (rules.ShowDialog() == DialogResult.OK) {
        Application.Run(new Main());
      }
    }
  }
}
