/*
 * One sample of a waveform by index and value, later tagged by Waveform analysis with a feature
 * type and the kind of step into and out of it.
 */
using System;

namespace IxmeLia.Analysis.Features
{
    public class Point
    {
        public int Index { get; set; }
        public double Current { get; set; }

        public PointType Type;
        public TransitionType? PreviousTransition;
        public TransitionType? NextTransition;

        public Point(int index, double data)
        {
            Index = index;
            Current = data;
            Type = PointType.Normal;
            PreviousTransition = null;
            NextTransition = null;
        }
    }
}
