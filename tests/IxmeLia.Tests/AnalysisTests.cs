/*
 * Checks the rules that scoring depends on. SetBasetrace writes into FaultConfidences each reason
 * a record cannot be scored. Waveform.AddDataWithPositionCheck reports each sample's place in a
 * movement while it stores the smoothed data. Populate cuts an analysed waveform into its named
 * phases, and the Median parameter reads only the samples inside a phase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxmeLia.Analysis;
using IxmeLia.Analysis.Assets;
using IxmeLia.Analysis.Features;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Controls;
using Xunit;
using Record = IxmeLia.Controls.Record;

namespace IxmeLia.Tests
{
    /// <summary>
    /// The rules that scoring rests on: when a record can be scored, where a waveform starts and
    /// ends, and how a movement splits into phases.
    /// </summary>
    public class AnalysisTests
    {
        [Fact]
        public void UpdateConfidences_WritesEachReasonItCannotScore()
        {
            var mvm = new MainViewModel();
            var record = new Record(DateTime.Now, mvm.PointMachineCB[0], mvm.SetBasetrace, mvm.AppendLog);
            mvm.RecordCollection.Add(record);
            var nl = Environment.NewLine;

            mvm.SetBasetrace(null);
            // With no basetrace, all three reasons appear in this order, each ended by
            // Environment.NewLine.
            Assert.Equal("No basetrace!" + nl + "Invalid phases!" + nl + "Invalid direction!" + nl, record.FaultConfidences);

            // An empty phase dictionary still counts as invalid phases.
            record.Phases = new Dictionary<string, Phase>();
            mvm.SetBasetrace(record);
            Assert.Equal("Invalid phases!" + nl + "Invalid direction!" + nl, record.FaultConfidences);

            record.Phases.Add("move", new Phase { Start = 0, End = 1 });
            // The test expects "up" to be reported as an invalid direction even once the phases
            // are accepted.
            record.Direction = "up";
            mvm.SetBasetrace(record);
            Assert.Equal("Invalid direction!" + nl, record.FaultConfidences);
        }

        [Fact]
        public void AddDataWithPositionCheck_StartsAndEndsAtTheThresholdThenReturnsToNone()
        {
            var waveform = new Waveform();

            // The last two arguments of the call are both 1 here. The first 5 gives Start, the
            // second 0 after the fives gives End, and the next 0 gives None again.
            var positions = new double[] { 0, 0, 5, 5, 0, 0, 0 }.Select(v => waveform.AddDataWithPositionCheck(v, 1, 1)).ToArray();

            Assert.Equal(new[] { WaveformPosition.None, WaveformPosition.None, WaveformPosition.Start, WaveformPosition.During,
                WaveformPosition.During, WaveformPosition.End, WaveformPosition.None }, positions);
            // Each stored value is the root mean square of two neighbouring samples: 0 and 5 give
            // sqrt((0 + 25) / 2) = sqrt(12.5).
            Assert.Equal(new[] { 0, Math.Sqrt(12.5), 5, Math.Sqrt(12.5), 0 }, waveform.Data);
        }

        [Fact]
        public void Populate_SplitsATypicalMovementIntoFourBoundedPhases()
        {
            var waveform = new Waveform();
            foreach (var current in Movement.Current(1))
                waveform.AddDataWithPositionCheck((current * 1.039 + 0.083) * 50 / 4, 0.5, 200);
            // Populate reads the result of Analyse, so Analyse must run first.
            waveform.Analyse(null);
            var record = new Record(DateTime.Now, null, null, o => { });

            new PointMachine_ZD6(null).Populate(record, waveform);

            Assert.Equal(new[] { "inrush", "unlock", "move", "lock" }, record.Phases.Keys);
            var bounds = record.Phases.Values.SelectMany(p => new[] { p.Start.Value, p.End.Value }).ToList();
            Assert.Equal(0, bounds.First());
            // The phases must start at the first sample, end at the last one, and have bounds that
            // never go backwards.
            Assert.Equal(waveform.Data.Count - 1, bounds.Last());
            Assert.Equal(bounds.OrderBy(b => b), bounds);
        }

        [Fact]
        public void Populate_EndsAShortMoveAfterItsStartAndNotAtTheUnlockTrough()
        {
            // Inrush ends after the fall at 5, unlock at the trough at 8; the split at 29 is
            // within 30 points of that trough.
            var waveform = new Waveform { Data = Enumerable.Repeat(2.0, 40).ToList() };
            waveform.Data[1] = 10;
            // Points exist only after PopulatePoints, so it must run before the points are
            // changed.
            waveform.PopulatePoints();
            waveform.Points[5].PreviousTransition = TransitionType.Fall;
            waveform.Points[8].Type = PointType.Trough;

            foreach (var machine in new PointMachine[] { new PointMachine_S700K(null), new PointMachine_ZD6(null), new PointMachine_ZYJ7(null) })
            {
                var record = new Record(DateTime.Now, null, null, o => { });
                machine.Populate(record, waveform);
                // The move phase starts one sample after the unlock trough at 8.
                Assert.Equal(9, record.Phases["move"].Start);
                Assert.Equal(29, record.Phases["move"].End);
            }
        }

        [Fact]
        public void Median_OfAPhaseTakesOnlyThePhasesSamples()
        {
            var waveform = new Waveform { Data = new List<double> { 9, 9, 9, 1, 2, 3 } };

            // End 6 is one past the last index, so the phase covers samples 1, 2 and 3, whose
            // median is 2. Counting the leading 9s would change the result.
            Assert.Equal(2, Parameter.ParamByName("Median").Calculate(waveform, new Phase { Start = 3, End = 6 }));
        }
    }
}
