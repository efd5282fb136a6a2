/*
 * Holds one trough-peak-trough feature found by Waveform.PopulateBumps, with its area computed
 * once at construction.
 */
using System;
using System.Linq;

namespace IxmeLia.Analysis.Features
{
    public class Bump
    {
        public double Area { get; private set; }
        public Point Trough1, Trough2, Peak;

        public Bump(Waveform wf, Point t1, Point t2, Point p)
        {
            Trough1 = t1;
            Trough2 = t2;
            Peak = p;

            double gradient = (t2.Current - t1.Current) / (t2.Index - t1.Index);
            Area = 0;

            // Sums only samples strictly between the troughs, each measured above the straight
            // line joining them; troughs at 10 (1.0) and 14 (3.0) give gradient 0.5, so sample 12
            // adds Data[12] - 2.0.
            for (int i = 1; i < t2.Index - t1.Index; i++)
            {
                int wfIndex = i + t1.Index;
                Area += wf.Data[wfIndex] - t1.Current - (i * gradient);
            }
        }
    }
}
