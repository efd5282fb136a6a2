/*
 * Counts points strictly inside the range whose step to the next sample was labelled Noise by
 * Waveform.PopulateTransitions, so Points must already be analysed.
 */
using System;
using System.Linq;
using IxmeLia.Analysis.Features;

namespace IxmeLia.Analysis.Parameters
{
    class NoiseCount : Parameter
    {
        public override string Name { get { return "Noise Count"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            double count = 0;

            foreach (Features.Point p in aw.Points)
            {
                if (p.Index > start && p.Index < end)
                    if (p.NextTransition == TransitionType.Noise)
                        count++;
            }

            return count;
        }
    }
}
