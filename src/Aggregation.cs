/*
 * Builds nine rule degrees by pairing each of the three level degrees with each of the three flow
 * degrees and taking the smaller of each pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fuzzy_control_system
{
    internal class Aggregation
    {
        public List<double> Aggregate(List<double> fuzziLevel, List<double> fuzziFlow)
        {
            if (fuzziLevel.Count != 3 || fuzziFlow.Count != 3)
            {
                throw new ArgumentException("Ожидается, что fuzziLevel и fuzziFlow будут содержать по 3 значения (малый, средний, большой).");
            }

            List<double> result = new List<double>();

            // Level index runs outer and flow index runs inner from 2 down to 0; Accumulate reads
            // this list by position against Program.dataRules, so the order must match it, e.g.
            // level [0.2,0.8,0] with flow [0.5,0.1,0.9] starts 0.2, 0.1, 0.2.
            result.Add(Math.Min(fuzziLevel[0], fuzziFlow[2]));
            result.Add(Math.Min(fuzziLevel[0], fuzziFlow[1]));
            result.Add(Math.Min(fuzziLevel[0], fuzziFlow[0]));
            result.Add(Math.Min(fuzziLevel[1], fuzziFlow[2]));
            result.Add(Math.Min(fuzziLevel[1], fuzziFlow[1]));
            result.Add(Math.Min(fuzziLevel[1], fuzziFlow[0]));
            result.Add(Math.Min(fuzziLevel[2], fuzziFlow[2]));
            result.Add(Math.Min(fuzziLevel[2], fuzziFlow[1]));
            result.Add(Math.Min(fuzziLevel[2], fuzziFlow[0]));

            return result;
        }
    }
}
