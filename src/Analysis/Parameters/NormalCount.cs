/*
 * Counts points strictly inside the range whose step to the next sample is Normal, meaning neither
 * rise, fall nor noise spike; depends on transitions set by Waveform analysis.
 */
using System;
using System.Linq;
using IxmeLia.Analysis.Features;

namespace IxmeLia.Analysis.Parameters
{
    class NormalCount : Parameter
    {
        public override string Name { get { return "Normal Count"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            double count = 0;

            foreach (Features.Point p in aw.Points)
            {
                if (p.Index > start && p.Index < end)
                    if (p.NextTransition == TransitionType.Normal)
                        count++;
            }

            return count;
        }
    }
}
