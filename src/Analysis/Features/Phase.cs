/*
 * An optional sample range; Parameter.Calculate uses it only when both bounds are set.
 */
using System;

namespace IxmeLia.Analysis.Features
{
    public class Phase
    {
        public Int32? Start;
        public Int32? End;

        public Phase()
        {
            Start = null;
            End = null;
        }
    }
}
