/*
 * Turns one rule's truth degree into an activated degree, mixing it with a coefficient that is
 * fixed when the object is built; Activate picks the method by its exact name.
 */
using System;
using System.Linq;

namespace Fuzzy_control_system
{
    internal class Activation
    {
        private double coefficient = 1.0; // по умолчанию 1

        public Activation(double coefficient = 1.0) // конструктор
        {
            this.coefficient = coefficient;
        }

        public double MinActivation(double truthDegree) // метод минимума 
        {
            // With the default coefficient 1.0 and a degree in [0,1], this returns the degree
            // unchanged, e.g. min(1.0, 0.7) = 0.7.
            return Math.Min(coefficient, truthDegree);
        }

        public double ProdActivation(double truthDegree) // метод произведения
        {
            return coefficient * truthDegree;
        }

        public double AverageActivation(double truthDegree) // метод среднего
        {
            // Averaging with 1.0 lifts every degree, e.g. 0.5 * (1.0 + 0.7) = 0.85.
            return 0.5 * (coefficient + truthDegree);
        }
        // Выбор метода и активация
        public double Activate(string method, double truthDegree)
        {
            switch (method)
            {
                case "Min":
                    return MinActivation(truthDegree);
                case "Prod":
                    return ProdActivation(truthDegree);
                case "Average":
                    return AverageActivation(truthDegree);
                default:
                    throw new ArgumentException("Неизвестный метод активизации.");
            }
        }
    }
}
