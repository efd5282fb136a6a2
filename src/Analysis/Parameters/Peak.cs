using System.Collections.Generic;

namespace IxmeLia.Analysis.Parameters
{
    class Peak : Parameter
    {
        public override string Name { get { return "Peak"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            List<double> points = aw.Data;
            // Starts at 0, so a range with only negative values, or an empty range, returns 0.
            double max = 0;

            for (int i = start; i < end; i++)
            {
                if (max < points[i])
                    max = points[i];
            }

            return max;
        }
    }
}
