/*
 * Totals the areas of bumps whose peak lies strictly inside start and end; peaks exactly on either
 * bound are excluded, and Bumps must already exist from Waveform.Analyse.
 */
using System;
using System.Linq;
using IxmeLia.Analysis.Features;

namespace IxmeLia.Analysis.Parameters
{
    class BumpArea : Parameter
    {
        public override string Name { get { return "Bump Area"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {

            double area = 0;

            foreach (Bump b in aw.Bumps)
            {
                if (b.Peak.Index > start && b.Peak.Index < end)
                    area += b.Area;
            }

            return area;
        }
    }
}
