/*
 * Slope per sample between the values at start and end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxmeLia.Analysis.Parameters
{
    class Gradient : Parameter
    {
        public override string Name { get { return "Gradient"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            List<double> data = aw.Data;

            // End is treated as inclusive and clamped to the last sample; data 0, 2, 4, 6 with
            // start 1 and end 10 gives (6 - 2) / 2 = 2, and an empty range gives 0.
            end = Math.Min(end, data.Count - 1);

            if (start >= end)
            {
                return 0;
            }
            return (data[end] - data[start]) / (end - start);
        }
    }
}
