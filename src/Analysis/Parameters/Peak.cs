using System.Collections.Generic;

namespace IxmeLia.Analysis.Parameters
{
    class Peak : Parameter
    {
        public override string Name { get { return "Peak"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            List<double> points = aw.Data;
            // Starts at the first sample of the range; an empty range returns 0.
            double max = start < end ? points[start] : 0;

            for (int i = start; i < end; i++)
            {
                if (max < points[i])
                    max = points[i];
            }

            return max;
        }
    }
}
