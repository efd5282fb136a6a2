/*
 * Counts bumps whose peak index lies strictly between start and end, returned as a double to fit
 * the Parameter interface; Bumps is filled by Waveform.Analyse.
 */
using IxmeLia.Analysis.Features;
using System;
using System.Linq;

namespace IxmeLia.Analysis.Parameters
{
    class BumpCount : Parameter
    {
        public override string Name { get { return "Bump Count"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {

            double count = 0;

            foreach (Bump b in aw.Bumps)
            {
                if (b.Peak.Index > start && b.Peak.Index < end)
                    count++;
            }

            return count;
        }
    }
}
