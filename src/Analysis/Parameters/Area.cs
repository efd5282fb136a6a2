/*
 * Sums raw sample values from start up to but not including end, with no scaling by sample time,
 * so the result grows with range length.
 */
using System.Collections.Generic;

namespace IxmeLia.Analysis.Parameters
{
    class Area : Parameter
    {
        public override string Name { get { return "Area"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            List<double> points = aw.Data;
            double area = 0;

            for (int i = start; i < end; i++)
            {
                area += points[i];
            }

            return area;
        }
    }
}
