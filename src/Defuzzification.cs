/*
 * Reduces a sampled output membership curve to a single crisp value. Defuzzify stores both lists
 * in fields and the chosen method then reads them, so the public helpers rely on those fields
 * having been set by a prior Defuzzify call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fuzzy_control_system
{
    internal class Defuzzification
    {
        List<double> values;
        List<double> membershipValues;
        /// <summary>
        /// values must line up index by index with membershipValues.
        /// </summary>
        public double Defuzzify(List<double> values, List<double> membershipValues, string method)
        {
            this.values = values;
            this.membershipValues = membershipValues;


            switch (method)
            {
                case "Центр тяжести":
                    return CentreOfGravity();
                case "Центр площади":
                    return CentreOfArea();
                case "Левого модального значения":
                    return LeftModalValue();
                case "Правого модального значения":
                    return RightModalValue();
                default:
                    throw new ArgumentException("Неизвестный метод дефуззификации.");
            }
        }

        public double CentreOfGravity()
        {
            double numerator = 0.0;
            double denominator = 0.0;
            for (int i = 0; i < values.Count; i++)
            {
                numerator += values[i] * membershipValues[i];
                denominator += membershipValues[i];
            }
            // This is a weighted mean, e.g. values [0,10,20] with degrees [0,1,1] give 30/2 = 15;
            // an all-zero curve gives 0.
            return denominator == 0 ? 0 : numerator / denominator;
        }

        public double CentreOfArea()
        {
            double totalArea = membershipValues.Sum();
            double halfArea = totalArea / 2;
            double areaAccumulated = 0.0;
            for (int i = 0; i < values.Count; i++)
            {
                areaAccumulated += membershipValues[i];
                // This returns the first sample where the running sum reaches half the total, e.g.
                // degrees [0.2,0.2,0.6] give sums 0.2, 0.4, 1.0 against 0.5, so the third value;
                // all-zero degrees return the first value.
                if (areaAccumulated >= halfArea)
                {
                    return values[i];
                }
            }
            return values.Last();
        }

        // The left (right) modal value is the smallest (largest) x at which the degree is greatest.
        public double LeftModalValue()
        {
            double maxDegree = membershipValues.Max();
            // Degrees are compared for exact equality with the maximum, e.g. values [1,2,3] with
            // degrees [0.3,0.9,0.9] give 2 here and 3 on the right; empty lists make Max throw.
            return values.Where((x, i) => membershipValues[i] == maxDegree).Min();
        }

        public double RightModalValue()
        {
            double maxDegree = membershipValues.Max();
            return values.Where((x, i) => membershipValues[i] == maxDegree).Max();
        }
    }
}
