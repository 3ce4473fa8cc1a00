using System;
using System.Collections.Generic;
using System.Linq;

namespace Fuzzy_control_system
{
    internal class Accumulation
    {
        private double _lambda;

        public Accumulation(double lambda = 0.5) // λ по умолчанию 0.5
        {
            _lambda = lambda;
        }
        /// <summary>
        /// Expects nine activated degrees in rule order and returns three values, always in the
        /// order slow, medium, fast.
        /// </summary>
        public List<double> Accumulate(List<double> fuzzySets, string method)
        {
            // Метод для аккумуляции активизированных значений нечетких множеств
            if (fuzzySets == null || fuzzySets.Count != 9)
                throw new ArgumentException("Ожидается список из 9 активированных значений.");

            //Добавляем в новый листы аккумулированные значения

            List<double> slowGroup = new List<double>();
            List<double> mediumGroup = new List<double>(); 
            List<double> fastGroup = new List<double>();

            // Program.dataRules[i] assigns rule i to a group by its code. A rule whose code
            // matches none of the three is left out of every group.
            for (int i = 0; i < fuzzySets.Count; i++)
            {
                //добавляем за коэффициентом перед нечеткими множествами
                if (Program.dataRules[i] == 'Б')
                {
                    fastGroup.Add(fuzzySets[i]);
                }
                if (Program.dataRules[i] == 'С')
                {
                    mediumGroup.Add(fuzzySets[i]);
                }
                if (Program.dataRules[i] == 'М')
                {
                    slowGroup.Add(fuzzySets[i]);
                }
            }
            // Расчет аккумуляции для каждой группы (малый, средний, большой)
            return new List<double>
            {
                AccumulateGroup(slowGroup, method), AccumulateGroup(mediumGroup, method), AccumulateGroup(fastGroup, method)
            };
        }

        /// <summary>
        /// An empty group, a term that no rule concludes, gives 0. With one value, that value is
        /// returned unchanged. With more, values are folded left to right.
        /// </summary>
        private double AccumulateGroup(List<double> group, string method)
        {
            // Аккумуляция значений в пределах одной группы с использованием выбранного метода
            double result = group.Count == 0 ? 0 : group[0];

            for (int i = 1; i < group.Count; i++)
            {
                result = AccumulateValues(result, group[i], method);
            }

            return result;
        }
        private double AccumulateValues(double valueA, double valueB, string method)
        {
            // Методы аккумуляции: Max, Алгебраическое (SP), Граничное (CBS), Драстическое (DM), λ-суммы
            switch (method)
            {
                case "Максимальное объединение":
                    return Math.Max(valueA, valueB);

                case "Алгебраическое объединение":
                    // Probabilistic sum: 0.4 and 0.8 give 0.4 + 0.8 - 0.32 = 0.88, and the result
                    // stays within [0,1] for inputs in [0,1].
                    return valueA + valueB - valueA * valueB;

                case "Граничное объединение":
                    // Bounded sum, capped at 1: 0.4 and 0.8 give 1.0.
                    return Math.Min(valueA + valueB, 1.0);

                case "Драстическое объединение":
                    // Exact comparison with zero, so a tiny nonzero degree already pushes the
                    // result to 1.0.
                    if (valueA == 0) return valueB;
                    if (valueB == 0) return valueA;
                    return 1.0;

                // Weighted mean, so with λ other than 0.5 the fold depends on group order: λ = 0.3
                // on 0.4 then 0.8 gives 0.68.
                case "λ-суммы":
                    return _lambda * valueA + (1 - _lambda) * valueB;

                default:
                    throw new InvalidOperationException("Неизвестный метод аккумуляции.");
            }
        }
    }
}
