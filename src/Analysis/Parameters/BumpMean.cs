/*
 * Averages bump area over the trough-to-trough width of the bumps whose peaks lie strictly inside
 * the range, giving area per sample.
 */
using IxmeLia.Analysis.Features;
using System;
using System.Linq;

namespace IxmeLia.Analysis.Parameters
{
    class BumpMean : Parameter
    {
        public override string Name { get { return "Bump Mean"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            double sum = 0;
            int pixcount = 0;

            foreach (Bump b in aw.Bumps)
            {
                if (b.Peak.Index > start && b.Peak.Index < end)
                {
                    sum += b.Area;
                    pixcount += b.Trough2.Index - b.Trough1.Index;
                }
            }

            // Example: areas 10 and 6 over widths 5 and 3 give 16 / 8 = 2; with no matching bump
            // the width total is 0 and the result is 0.
            if (pixcount == 0)
                return 0.0;
            return sum / pixcount;
        }
    }
}
