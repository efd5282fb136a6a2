using System;
using System.Collections.Generic;
using System.Linq;

namespace IxmeLia.Analysis.Parameters
{
    class Median : Parameter
    {
        public override string Name { get { return "Median"; } }

        /// <summary>
        /// Uses the samples from start up to end. With an even count, it takes the upper middle
        /// value.
        /// </summary>
        public override double Calculate(Waveform aw, int start, int end)
        {
            List<double> dataSet = aw.Data;

            List<double> sorted = dataSet.GetRange(start, end - start);
            sorted.Sort();

            return sorted[sorted.Count / 2];
        }
    }
}
