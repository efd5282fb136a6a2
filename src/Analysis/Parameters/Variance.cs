/*
 * Sum of squared deviations from the range mean, divided by the sample count when the range starts
 * at 0 and by one less otherwise.
 */
using System;
using System.Collections.Generic;

namespace IxmeLia.Analysis.Parameters
{
    class Variance : Parameter
    {
        public override string Name { get { return "Variance"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            List<double> points = aw.Data;
            double mean = new Mean().Calculate(aw, start, end);
            double variance = 0;

            for (int i = start; i < end; i++)
            {
                variance += Math.Pow(points[i] - mean, 2.0);
            }

            int interval = end - start;
            // Example: samples 1, 2, 3 from index 0 give 2 / 3; the same values from index 1 give
            // 2 / 2 = 1.
            if (start > 0) interval--;

            return variance / interval;
        }
    }
}
