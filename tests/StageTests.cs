/*
 * Tests each stage class on its own with fixed inputs and hand-worked results, including the
 * rejection of an unnamed activation method. The accumulation tests write the shared
 * Program.dataRules before each call, because Accumulate groups degrees by those letters.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Fuzzy_control_system.Tests {
  public class FuzzificationTests
  {
    private static readonly double[] flowParams = { 0.2, 0.25, 0.2, 0.25, 0.35, 0.4, 0.35, 0.4 };
    private static readonly double[] levelParams = { 1.5, 3, 1.5, 3, 6, 7.5, 6, 7.5 };

    [Fact]
    public void MediumIsZeroFromMaxOn()
    {
      // 0.45 lies past the last medium breakpoint 0.4.
      Assert.Equal(0, new Fuzzification().Fuzzify(0.45, flowParams)[1]);
    }

    [Fact]
    public void LargeIsOneFromMaxOn()
    {
      Assert.Equal(1, new Fuzzification().Fuzzify(0.45, flowParams)[2]);
      Assert.Equal(1, new Fuzzification().Fuzzify(9, levelParams)[2]);
    }
  }

  public class ActivationTests
  {
    [Theory]
    [InlineData("Min", 0.5)]
    [InlineData("Prod", 0.4)]
    [InlineData("Average", 0.65)]
    public void AppliesTheCoefficientByEachMethod(string method, double expected)
    {
      // Coefficient 0.5 and degree 0.8 give min 0.5, product 0.4 and mean (0.5 + 0.8) / 2 = 0.65.
      Assert.Equal(expected, new Activation(0.5).Activate(method, 0.8), 9);
    }

    [Fact]
    public void NoMethodChosenIsRefused()
    {
      // An empty method, as when no item is chosen in Main, is refused with this message.
      Exception error = Assert.Throws<ArgumentException>(() => new Activation().Activate("", 0.8));
      Assert.Equal("Неизвестный метод активизации.", error.Message);
    }
  }

  public class AccumulationTests
  {
    [Theory]
    [InlineData("Максимальное объединение", 0.8)]
    [InlineData("Алгебраическое объединение", 0.88)]
    [InlineData("Граничное объединение", 1.0)]
    [InlineData("Драстическое объединение", 1.0)]
    [InlineData("λ-суммы", 0.68)]
    public void FoldsEachGroupByTheMethod(string method, double expected)
    {
      "ББММММММС".CopyTo(0, Program.dataRules, 0, 9);
      // Only rules 1 and 2 conclude fast, with 0.4 and 0.8, so maximum gives 0.8 and algebraic
      // gives 0.4 + 0.8 − 0.32 = 0.88, while the six slow rules are all 0 and rule 9 alone gives
      // medium 0.5.
      List<double> result = new Accumulation(0.3).Accumulate(new List<double> { 0.4, 0.8, 0, 0, 0, 0, 0, 0, 0.5 }, method);
      Assert.Equal(new[] { 0, 0.5 }, result.GetRange(0, 2));
      Assert.Equal(expected, result[2], 9);
    }

    [Fact]
    public void TermThatNoRuleConcludesIsZero()
    {
      "МББММББММ".CopyTo(0, Program.dataRules, 0, 9);
      // Slow takes the maximum of rules 1, 4, 5, 8 and 9 (0.9), fast that of rules 2, 3, 6 and 7
      // (0.7), and medium, concluded by none, stays 0.
      List<double> result = new Accumulation().Accumulate(new List<double> { 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9 }, "Максимальное объединение");
      Assert.Equal(new[] { 0.9, 0, 0.7 }, result);
    }
  }

  public class DefuzzificationTests
  {
    private static readonly List<double> xs = new List<double> { 0, 0.215, 0.23, 0.38, 0.36, 0.5 };
    /// <summary>
    /// Paired with xs point by point; the highest degree, 0.6, is first reached at 0.23 and last at
    /// 0.38, the left and right modal values.
    /// </summary>
    private static readonly List<double> degrees = new List<double> { 0.3, 0.3, 0.6, 0.6, 0.2, 0.2 };

    [Theory]
    [InlineData("Центр тяжести", 0.6025 / 2.2)]
    [InlineData("Центр площади", 0.23)]
    [InlineData("Левого модального значения", 0.23)]
    [InlineData("Правого модального значения", 0.38)]
    public void EachMethodGivesItsValue(string method, double expected)
    {
      Assert.Equal(expected, new Defuzzification().Defuzzify(xs, degrees, method), 9);
    }
  }
}
