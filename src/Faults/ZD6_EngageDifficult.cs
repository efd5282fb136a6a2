/*
 * Scores ZD6 engagement difficulty from the signed rise in mean "Current 1" during the "lock"
 * phase over the base trace, with the full base median as threshold.
 */
using IxmeLia.Analysis;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    internal class ZD6_EngageDifficult : Fault
    {
        public ZD6_EngageDifficult(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Engagement difficult"; }
        }

        public override double FaultConfidence(Record rec)
        {
            Waveform testing = rec.TraceByName("Current 1").LinkedWaveform;
            Waveform basetrace = MainViewModel.BasetraceRecord.TraceByName("Current 1").LinkedWaveform;
            double mTesting = new Mean().Calculate(testing, rec.Phases["lock"]);
            double mBasetrace = new Mean().Calculate(basetrace, MainViewModel.BasetraceRecord.Phases["lock"]);
            double deltaMean = mTesting - mBasetrace;
            // Unlike the S700K model, the median is not halved. For example, means of 3.0 and 2.5
            // with a median of 2.0 pass delta 0.5 and threshold 2.0.
            double threshhold = new Median().Calculate(basetrace);
            return GetConfidence(deltaMean, threshhold);
        }
    }
}
