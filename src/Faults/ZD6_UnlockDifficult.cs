/*
 * Scores ZD6 unlock difficulty from the signed rise in mean "Current 1" during the "unlock" phase
 * over the base trace, using the whole base waveform's median as threshold.
 */
using IxmeLia.Analysis;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    internal class ZD6_UnlockDifficult : Fault
    {
        public ZD6_UnlockDifficult(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Unlock difficult"; }
        }

        public override double FaultConfidence(Record rec)
        {
            Waveform testing = rec.TraceByName("Current 1").LinkedWaveform;
            Waveform basetrace = MainViewModel.BasetraceRecord.TraceByName("Current 1").LinkedWaveform;
            // Both records need an "unlock" phase. For example, means of 2.8 and 2.0 with a median
            // of 1.6 pass delta 0.8 and threshold 1.6.
            double mTesting = new Mean().Calculate(testing, rec.Phases["unlock"]);
            double mBasetrace = new Mean().Calculate(basetrace, MainViewModel.BasetraceRecord.Phases["unlock"]);
            double deltaMean = mTesting - mBasetrace;
            double threshhold = new Median().Calculate(basetrace);
            return GetConfidence(deltaMean, threshhold);
        }
    }
}
