using System;
using System.Collections.Generic;

namespace IxmeLia.Analysis.Parameters
{
    class Noisiness : Parameter
    {
        public override string Name { get { return "Noisiness"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            List<double> points = aw.Data;
            double noise = 0;

            // Noise can't be gathered for start of the waveform
            if (start < 1)
                start = 1;

            for (var i = start; i < end; i++)
            {
                noise += Math.Abs(points[i] - points[i-1]);
            }

            // Mean absolute step between samples. A range of one sample or fewer divides by zero
            // or by a negative value.
            return noise / (end - start);
        }
    }
}
