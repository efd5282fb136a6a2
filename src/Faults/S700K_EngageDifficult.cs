/*
 * Scores S700K engagement difficulty from the signed difference in mean three-phase power during
 * the lock phase against the base trace, with half the base median as threshold.
 * MainViewModel.BasetraceRecord is read directly, so a base record must already be set.
 */
using IxmeLia.Analysis;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    internal class S700K_EngageDifficult : Fault
    {
        public S700K_EngageDifficult(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Engagement difficult"; }
        }

        public override double FaultConfidence(Record rec)
        {
            Waveform testing = rec.TraceByName("3 phase power").LinkedWaveform;
            Waveform basetrace = MainViewModel.BasetraceRecord.TraceByName("3 phase power").LinkedWaveform;
            // Each record is averaged over its own "lock" window, but the median covers the whole
            // base waveform. For example, means of 600 and 500 with a median of 1000 give delta
            // 100 and threshold 500.
            double mTesting = new Mean().Calculate(testing, rec.Phases["lock"]);
            double mBasetrace = new Mean().Calculate(basetrace, MainViewModel.BasetraceRecord.Phases["lock"]);
            double deltaMean = mTesting - mBasetrace;
            double threshhold = new Median().Calculate(basetrace)/2;
            return GetConfidence(deltaMean, threshhold);
        }
    }
}
