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

            // Mean absolute step between samples; a range with no step returns 0.
            if (end - start <= 0)
                return 0;

            return noise / (end - start);
        }
    }
}
