using System;
using System.Collections.Generic;

namespace Fuzzy_control_system {
  /// <summary>
  /// Maps an inflow value to low, medium and high degrees. Each degree is 1 on its plateau and
  /// linear on its slopes.
  /// </summary>
  class Fuzzification
  {
    // Functions
    private double Small(double currentRate, double min, double mid) {
      // If we are in the area of small input values
      if (currentRate <= min)
        return 1;
      else if (currentRate > min && currentRate < mid) {
        // Falls linearly from 1 at min to 0 at mid. For example, with min 0.2, mid 0.25 and a rate
        // of 0.23, the degree is 0.4.
        return ((mid - currentRate) / (mid - min));
      } else
        return 0;
    }

    /// <summary>
    /// The checks run in order, so any value between mid2 and max takes the falling slope before the
    /// plateau test.
    /// </summary>
    private double Medium(double currentRate, double min, double mid1, double mid2, double max)
    {
      // If we are in the area of  input values belonging Medium
      if (currentRate <= min || currentRate >= max)
          return 0;
        else if (currentRate > min && currentRate < mid1)
      {
        return ((currentRate - min) / (mid1 - min));
      }
      else if (currentRate > mid2)
          return ((max - currentRate) / (max - mid2));
      else if (currentRate >= mid1 && currentRate <= max)
        return 1;
      else
      {
        return 0;
      }
    }

    private double Large(double currentRate, double min, double max) {
      // If we are in the area of  input values belonging Large
      if (currentRate <= min)
        return 0;
      else
        return Math.Min(1, (currentRate - min) / (max - min));
    }

    /// <summary>
    /// Params needs at least eight items. The result always has three items, in the order low,
    /// medium, high.
    /// </summary>
    public List<double> Fuzzify(double currentRate, double[] Params) // P0, P1, P2, P3, P4, P5, P6, P7  
    {
      // P0, P1 -  точки small
      // P2, P3, P4, P5 - точки Medium
      // P6, P7 -  точки Large

      List<double> listResult = new List<double>();

      listResult.Add(Small(currentRate, Params[0], Params[1]));
      listResult.Add(Medium(currentRate, Params[2], Params[3], Params[4], Params[5]));
      listResult.Add(Large(currentRate, Params[6], Params[7]));

      return listResult;
    }
  }
}
