/*
 * Square root of Variance over the same range, so it inherits that class's choice of divisor.
 */
using System;

namespace IxmeLia.Analysis.Parameters
{
    class StandardDeviation : Parameter
    {
        public override string Name { get { return "Stdev"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            double variance = new Variance().Calculate(aw, start, end);
            return Math.Sqrt(variance);
        }
    }
}
