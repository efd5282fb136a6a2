/*
 * Builds one point machine movement waveform from raw readings and extracts features from it.
 * AddDataWithPositionCheck or AddData feed readings through a shared sliding window, storing one
 * root-mean-square value per downsample readings in Data, with zero samples marking the start and
 * end of a movement. Analyse then wraps each sample in a Point, labels each step as Rise, Fall,
 * Normal or Noise, marks peaks, troughs, zeros and bends, and pairs trough-peak-trough runs into
 * Bumps, each stage reading the labels the previous one wrote. Window lengths are given in seconds
 * and divided by SampleTime, and Parameter subclasses later read Data, Points and Bumps.
 */
using IxmeLia.Analysis.Features;
using System;
using System.Collections.Generic;
using System.Linq;
using IxmeLia.Analysis.Parameters;
using System.Windows.Controls;
using Microsoft.Win32;
using IxmeLia.Analysis.Assets;
using IxmeLia.Controls;

namespace IxmeLia.Analysis
{
    /// <summary>
    /// Records the measured waveform of a point machine movement
    /// </summary>
    public class Waveform
    {
        /// <summary>
        /// The point machine
        /// </summary>
        public IxmeLia.Analysis.Assets.PointMachine Machine;

        /// <summary>
        /// Voltage/position data points forming the signal
        /// </summary>
        public List<double> Data;

        /// <summary>
        /// Voltage/position data points for gradient conversion
        /// </summary>
        public List<double> Differentials;

        /// <summary>
        /// Analysed data points on the waveform
        /// </summary>
        public List<IxmeLia.Analysis.Features.Point> Points { get; set; }

        /// <summary>
        /// Direction of the train
        /// </summary>
        public string Direction { get; set; }

        /// <summary>
        /// Description of the waveform
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Date and time of waveform
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Time per voltage measurement on the x-axis
        /// </summary>
        public double SampleTime { get; set; }

        /// <summary>
        /// Bumps on the image
        /// </summary>
        public List<Features.Bump> Bumps;

        /// <summary>
        /// Raw readings awaiting reduction, shared by both AddData methods; it fills to twice
        /// downsample, is reduced, then loses its oldest downsample readings, so consecutive
        /// windows overlap by half.
        /// </summary>
        private List<double> DataInputStream = new List<double>();

        /// <summary>
        /// The end of the power-surge at the beginning of a transition
        /// </summary>
        public int EndOfInrush;

        /// <summary>
        /// Last RMS value, compared with the new one to detect threshold crossings; it starts at 0,
        /// so in the None state a first window already at or above the threshold counts as an
        /// upward crossing.
        /// </summary>
        private double previousData;
        /// <summary>
        /// State of the movement detector between calls; it starts at the enum's default value and
        /// only AddDataWithPositionCheck changes it.
        /// </summary>
        private WaveformPosition previousPosition;

        /// <summary>
        /// Records the measured waveform of a point machine movement
        /// </summary>
        public Waveform()
        {
            // Analysis window lengths are seconds divided by this, so at 0.01 the 0.2, 0.05, 0.1
            // and 0.7 second spans become 20, 5, 10 and 70 samples.
            SampleTime = 0.01;
            Data = new List<double>();
            Points = new List<Features.Point>();
        }

        /// <summary>
        /// Gives the waveform data
        /// </summary>
        /// <param name="value">The current measured value</param>
        /// <param name="threshold">The minimum absolute value that should be cached as a waveform</param>
        /// <param name="downsample">The factor by which to reduce datapoints</param>
        public WaveformPosition AddDataWithPositionCheck(
                    double value,
                    double threshold,
                    int downsample)
        {
            // Calls that do not complete a window keep and return the previous position.
            var newPosition = previousPosition;

            DataInputStream.Add(value);
            // Equality suffices because after each reduction the window drops back to downsample
            // readings; with downsample 5 the first value appears after 10 readings and then one
            // every 5.
            if (DataInputStream.Count == downsample * 2)
            {
                // Root-mean-square
                var sumSquares = 0.0;
                foreach (double v in DataInputStream)
                    sumSquares += v * v;

                // Example: window 3, 4, 3, 4 with downsample 2 gives sqrt(50 / 4), about 3.54.
                var thisData = Math.Sqrt(sumSquares / (downsample * 2));

                switch (previousPosition)
                {
                    case WaveformPosition.None:
                        // A movement starts only on an upward crossing; a leading 0 is stored
                        // first so the waveform begins at zero, which PopulateExtremes later marks
                        // as a Zero point rather than a trough.
                        if (previousData < threshold && thisData >= threshold)
                        {
                            newPosition = WaveformPosition.Start;
                            Data.Add(0);
                            Data.Add(thisData);
                        }
                        break;

                    case WaveformPosition.Start:
                        // The first value after a start either ends the movement at once on a
                        // downward crossing or moves to During; either way something is stored,
                        // the closing 0 or the value.
                        if (previousData >= threshold && thisData < threshold)
                        {
                            newPosition = WaveformPosition.End;
                            Data.Add(0);
                        }
                        else
                        {
                            newPosition = WaveformPosition.During;
                            Data.Add(thisData);
                        }
                        break;

                    case WaveformPosition.During:
                        // Values are appended until the RMS drops below the threshold from at or
                        // above it; for that window only a 0 is stored, closing the waveform.
                        if (previousData >= threshold && thisData < threshold)
                        {
                            newPosition = WaveformPosition.End;
                            Data.Add(0);
                        }
                        else
                        {
                            Data.Add(thisData);
                        }
                        break;

                    // End lasts one window: its value is discarded and detection returns to None,
                    // which then needs a fresh upward crossing.
                    case WaveformPosition.End:
                        newPosition = WaveformPosition.None;
                        break;
                }

                // Dropping the oldest half keeps the newest downsample readings as the first half
                // of the next window.
                DataInputStream.RemoveRange(0, downsample);
                previousData = thisData;
            }

            previousPosition = newPosition;
            return newPosition;
        }

        /// <summary>
        /// Gives the waveform data
        /// </summary>
        /// <param name="value">The current measured value</param>
        /// <param name="position">The data's position on the waveform</param>
        /// <param name="downsample">The factor by which to reduce datapoints</param>
        public void AddData(
                    double value,
                    int downsample,
                    WaveformPosition position)
        {

            // Shares DataInputStream with AddDataWithPositionCheck but leaves previousData and
            // previousPosition untouched, so the caller's position alone decides what is stored.
            DataInputStream.Add(value);
            if (DataInputStream.Count == downsample * 2)
            {
                // Root-mean-square
                var sumSquares = 0.0;
                foreach (double v in DataInputStream)
                    sumSquares += v * v;

                double thisData = Math.Sqrt(sumSquares / (downsample * 2));

                // Add averaged data to list
                if (position == WaveformPosition.Start || position == WaveformPosition.End)
                    Data.Add(0);
                // With the check above, Start stores 0 then the value, End only 0, During only the
                // value, and any other position stores nothing while the window still advances.
                if (position == WaveformPosition.Start || position == WaveformPosition.During)
                    Data.Add(thisData);

                DataInputStream.RemoveRange(0, downsample);

            }
        }

        /// <summary>
        /// Stage order matters: Points must exist before anything indexes them, transitions must be
        /// set before extremes skip noisy points, and bumps are built from the marked extremes;
        /// Points is appended to, so it must be empty beforehand for indices to match Data.
        /// </summary>
        public void Analyse(IxmeLia.Analysis.Assets.PointMachine pm)
        {
            PopulatePoints();
            PopulateTransitions();
            PopulateExtremes();
            PopulateBumps();
        }


        public void PopulatePoints()
        {
            // Each Point's index equals its position in Data, which later stages rely on when they
            // write Points[i].
            for (int i = 0; i < Data.Count; i++)
            {
                Points.Add(new Features.Point(i, Data[i]));
            }
        }

        /// <summary>
        /// Produces the list of differentials from waveform
        /// </summary>
        private void PopulateDifferentials()
        {
            // Data must be non-empty because Data[0] is read first; element 0 holds that raw value
            // and each later element the step from the previous sample, so both lists have equal
            // length.
            Differentials = new List<double>();
            Differentials.Add(Data[0]);

            for (int i = 1; i < Data.Count; i++)
            {
                Differentials.Add(Data[i] - Data[i - 1]);
            }
        }

        /// <summary>
        /// Produces the list of extremities from waveform
        /// </summary>
        private void PopulateExtremes()
        {
            // Limited amount of peaks/troughs
            int interval = Convert.ToInt32(0.2 / SampleTime);
            // At 0.01 s per sample the window runs from 10 samples before i to 9 after; while i is
            // at most before, the window starts at sample 0 instead.
            int before = interval / 2;
            int after = interval / 2;

            for (int i = 0; i < Data.Count; i++)
            {
                IEnumerable<double> range = Data;
                if (i > before)
                    range = range.Skip(i - before);
                range = range.Take(interval);

                bool foundPeak = false, foundTrough = false, foundBend = false;
                int bendPos = 0;

                // Only points where the step label changes, or whose outgoing step is Normal, are
                // candidates, so samples inside a continuous rise, fall or noise run are never
                // marked.
                if (Points[i].PreviousTransition != Points[i].NextTransition || Points[i].NextTransition == Features.TransitionType.Normal)
                {
                    // Looks for features already marked within after samples; the loop runs
                    // forward and only marks index i or resets an earlier bend, so only lower
                    // indices can match, and bendPos keeps the last bend found.
                    foreach (var p in Points.Where(p => p.Type != PointType.Normal))
                    {
                        if (p.Index > i - after && p.Index < i + after)
                        {
                            if (p.Type == PointType.Peak)
                                foundPeak = true;
                            if (p.Type == PointType.Trough)
                                foundTrough = true;
                            if (p.Type == PointType.Bend)
                            {
                                foundBend = true;
                                bendPos = p.Index;
                            }
                        }
                    }

                    // A peak needs the window maximum, no noise on either side and no peak within
                    // reach; it demotes a nearby bend so the same corner is not counted twice.
                    if (range.Any() && Data[i] == range.Max())
                    {
                        if (Points[i].PreviousTransition != Features.TransitionType.Noise && Points[i].NextTransition != Features.TransitionType.Noise && !foundPeak)
                        {
                            Points[i].Type = PointType.Peak;
                            if (foundBend)
                                Points[bendPos].Type = PointType.Normal;
                        }
                    }

                    if (range.Any() && Data[i] == range.Min())
                    {
                        if (Points[i].PreviousTransition != Features.TransitionType.Noise && Points[i].NextTransition != Features.TransitionType.Noise && !foundTrough)
                        {
                            // A window minimum of exactly 0, such as the zero samples stored at
                            // movement start and end, becomes Zero, which PopulateBumps refuses as
                            // a bump edge.
                            if (Data[i] == 0)
                            {
                                Points[i].Type = PointType.Zero;
                            }
                            else
                            {
                                Points[i].Type = PointType.Trough;
                                if (foundBend)
                                    Points[bendPos].Type = PointType.Normal;
                            }
                        }
                    }

                    // A bend needs sharpness above one hundredth of the whole-waveform mean, e.g.
                    // above 0.05 for a mean of 5; it replaces a nearby bend only when sharper, and
                    // is placed fresh only with no nearby peak, trough or bend.
                    if (GetBendiness(i) > new Mean().Calculate(this)/ 100.0)
                    {
                        if (foundBend && GetBendiness(i) > GetBendiness(bendPos))
                        {
                            Points[bendPos].Type = PointType.Normal;
                            Points[i].Type = PointType.Bend;
                        }
                        else if (!foundBend && !foundPeak && !foundTrough)
                        {
                            Points[i].Type = PointType.Bend;
                        }
                    }

                }
            }
        }

        private double GetBendiness(int index)
        {
            // At 0.01 s per sample this compares the slope over the 5 samples before index with
            // the slope over the 5 after, both ends clamped to the data.
            int interval = Convert.ToInt32(0.05 / SampleTime);
            int before = Math.Max(index - interval, 0);
            int after = Math.Min(index + interval, Data.Count - 1);

            var firstGrad = new Gradient().Calculate(this, before, index);
            var secondGrad = new Gradient().Calculate(this, index, after);
            
            // Noise at the centre or at either end point voids the measurement.
            if (Points[index].PreviousTransition == Features.TransitionType.Noise || Points[index].NextTransition == Features.TransitionType.Noise)
                return 0;
            if (Points[before].PreviousTransition == Features.TransitionType.Noise || Points[before].NextTransition == Features.TransitionType.Noise)
                return 0;
            if (Points[after].PreviousTransition == Features.TransitionType.Noise || Points[after].NextTransition == Features.TransitionType.Noise)
                return 0;

            // Discard bends that go the wrong way
            if (firstGrad > 0 && secondGrad < 0)
                return 0;
            if (firstGrad < 0 && secondGrad > 0)
                return 0;

            // Example: slopes 0.1 and 0.5 have ratio 5 and give 0.4, while 0.3 and 0.5 have ratio
            // under 2 and give 0; a zero slope beside a nonzero one gives an infinite ratio, so
            // the full other slope is returned.
            var max = Math.Max(Math.Abs(firstGrad), Math.Abs(secondGrad));
            var min = Math.Min(Math.Abs(firstGrad), Math.Abs(secondGrad));

            if (max / min < 2)
                return 0;

            return Math.Abs(firstGrad - secondGrad);
        }

        private void PopulateTransitions()
        {
            // A step larger than 1 in magnitude, or two same-direction steps summing to more than
            // 1, counts as a rise or fall; e.g. steps 0.6 and 0.6 sum to 1.2 and give Rise.
            double noiseThreshold = 1;

            for (int i = 0; i < Data.Count; i++)
            {
                // Every point starts as Normal and keeps it unless a test below relabels it.
                Points[i].NextTransition = Features.TransitionType.Normal;

                // Determine transition from following 1V becuase it will be particularly rapid compared to noise
                if (i < Data.Count - 1)
                {
                    var transition = Data[i + 1] - Data[i];
                    double noise = 0;

                    if (Math.Abs(transition) > noiseThreshold)
                        noise = transition;

                    // The two-step tests run only when a single step was not enough, and need the
                    // neighbouring step to share this step's sign.
                    if (noise == 0 && i > 0)
                    {
                        double prevtrans = Data[i] - Data[i - 1];
                        // longer catching match
                        if (transition < 0 && prevtrans < 0 || transition > 0 && prevtrans > 0)
                        {
                            if (Math.Abs(transition + prevtrans) > noiseThreshold)
                                noise = transition + prevtrans;
                        }
                    }

                    if (noise == 0 && i < Data.Count - 2)
                    {
                        double nexttrans = Data[i + 2] - Data[i + 1];
                        // longer catching match for missing intermediate
                        if (transition < 0 && nexttrans < 0 || transition > 0 && nexttrans > 0)
                        {
                            if (Math.Abs(transition + nexttrans) > noiseThreshold)
                                noise = transition + nexttrans;
                        }
                    }

                    if (noise > 0)
                        Points[i].NextTransition = Features.TransitionType.Rise;
                    if (noise < 0)
                        Points[i].NextTransition = Features.TransitionType.Fall;

                    // The spike test needs a step on each side, so the first and last steps are
                    // never labelled Noise here.
                    if (i > 0 && i < Data.Count - 2)
                    {
                        double prevtrans = Data[i] - Data[i - 1];
                        double nexttrans = Data[i + 2] - Data[i + 1];

                        double doubleThreshold = 0.4;
                        bool hasSlopeAbove = transition < 0 && prevtrans < 0 || transition > 0 && prevtrans > 0;
                        bool hasSlopeBelow = transition < 0 && nexttrans < 0 || transition > 0 && nexttrans > 0;

                        // A step above 0.4 is a spike when it lacks a same-direction neighbour on
                        // one side, or exceeds ten times that neighbour plus 0.4; values 5, 5,
                        // 5.6, 5, 5 make the 0.6 step at index 1 Noise, and the -0.6 step after it
                        // too.
                        if (Math.Abs(transition) > doubleThreshold && !hasSlopeAbove || Math.Abs(transition) > doubleThreshold + 10 * Math.Abs(prevtrans) && !hasSlopeBelow)
                        {
                            // A step already labelled Rise or Fall only becomes Noise here when it
                            // continues a noisy step, read from PreviousTransition copied in the
                            // prior iteration; the second test below overrides unconditionally.
                            if (Points[i].NextTransition == Features.TransitionType.Rise || Points[i].NextTransition == Features.TransitionType.Fall)
                            {
                                if (Points[i].PreviousTransition == Features.TransitionType.Noise)
                                    Points[i].NextTransition = Features.TransitionType.Noise;
                            }
                            else
                            {
                                Points[i].NextTransition = Features.TransitionType.Noise;
                            }
                        }

                        if (Math.Abs(transition) > doubleThreshold && !hasSlopeBelow || Math.Abs(transition) > doubleThreshold + 10 * Math.Abs(nexttrans) && !hasSlopeAbove)
                        {
                            Points[i].NextTransition = Features.TransitionType.Noise;
                        }
                    }

                    if (i == 0)
                        Points[i].PreviousTransition = null;
                    if (i == Data.Count - 1)
                        Points[i].NextTransition = null;

                    // Copies this step's label into the next point so the next iteration's spike
                    // test can read it; this must follow every relabelling of NextTransition
                    // above.
                    if (i < Data.Count - 1)
                        Points[i + 1].PreviousTransition = Points[i].NextTransition;
                }
            }
        }

        /// <summary>
        /// Produces the list of bumps from waveform
        /// </summary>
        private void PopulateBumps()
        {
            Bumps = new List<Features.Bump>();
            // At 0.01 s per sample a bump must span more than 10 samples, a trough within 5 of the
            // peak counts as too close, and one 35 or more away as too far.
            int interval = Convert.ToInt32(0.1 / SampleTime);
            int width = interval / 2;
            int maxDistance = Convert.ToInt32(0.7 / SampleTime) / 2;

            // Includes every non-Normal point, so bends and zeros sit in the sequence too; a
            // triple qualifies only when its middle is a Peak and neither end is a Zero.
            List<IxmeLia.Analysis.Features.Point> peaksAndTroughs = Points.Where(p => p.Type != PointType.Normal).ToList();

            for (int i = 2; i < peaksAndTroughs.Count; i++)
            {
                IxmeLia.Analysis.Features.Point trough1 = peaksAndTroughs[i - 2];
                IxmeLia.Analysis.Features.Point trough2 = peaksAndTroughs[i];

                IxmeLia.Analysis.Features.Point peak = peaksAndTroughs[i - 1].Type == PointType.Peak ?
                    peaksAndTroughs[i - 1] :
                    null;

                if (peak != null && trough1.Type != PointType.Zero && trough2.Type != PointType.Zero)
                {
                    int distanceT1 = Math.Abs(trough1.Index - peak.Index);
                    int distanceT2 = Math.Abs(trough2.Index - peak.Index);

                    // A far trough is pulled in, mirroring the other side's distance when that
                    // lies above width and up to maxDistance, otherwise to exactly maxDistance;
                    // troughs at 10 and 72 around a peak at 60 move trough1 to 48, always between
                    // the old trough and the peak.
                    if (distanceT1 >= maxDistance)
                    {
                        if (distanceT2 <= width || distanceT2 > maxDistance)
                            trough1 = Points[peak.Index - maxDistance];
                        else
                            trough1 = Points[peak.Index - distanceT2];
                    }
                    // This uses the original distanceT1, not the moved trough1, so two far troughs
                    // both end up maxDistance from the peak.
                    if (distanceT2 >= maxDistance)
                    {
                        if (distanceT1 <= width || distanceT1 > maxDistance)
                            trough2 = Points[peak.Index + maxDistance];
                        else
                            trough2 = Points[peak.Index + distanceT1];
                    }

                    if (Math.Abs(trough1.Index - trough2.Index) > interval)
                    {
                        int floorsBrokenThrough = 1;

                        // The bump is kept only if it rises faster than the waveform mean over 200
                        // per sample and falls faster than the same; with a mean of 4 the limit is
                        // 0.02, so a rise of 0.05 and a fall of -0.03 pass.
                        double meanDelta = new Mean().Calculate(this);

                        if (new Gradient().Calculate(this, trough1.Index, peak.Index) < meanDelta / 200.0)
                            floorsBrokenThrough--;

                        if (new Gradient().Calculate(this, peak.Index, trough2.Index) > meanDelta / -200.0)
                            floorsBrokenThrough--;

                        if (floorsBrokenThrough > 0)
                            Bumps.Add(new Bump(this, trough1, trough2, peak));
                    }
                }

            }
        }
    }
}
