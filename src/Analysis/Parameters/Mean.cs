/*
 * Arithmetic mean of samples from start up to but not including end.
 */
using System.Collections.Generic;

namespace IxmeLia.Analysis.Parameters
{
    class Mean : Parameter
    {
        public override string Name { get { return "Mean"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            List<double> points = aw.Data;
            double sum = 0;

            for (int i = start; i < end; i++)
            {
                sum += points[i];
            }

            // An empty range returns 0 instead of dividing by zero; samples 2, 4, 6 over range 0
            // to 3 give 4.
            if ((end - start) == 0)
                return 0;

            return sum / (end - start);
        }
    }
}
