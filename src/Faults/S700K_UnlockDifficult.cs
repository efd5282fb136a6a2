/*
 * Scores S700K unlock difficulty from the signed rise in mean three-phase power over the "unlock"
 * phase against the base trace, judged against the median of the whole base waveform.
 */
using IxmeLia.Analysis;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    internal class S700K_UnlockDifficult : Fault
    {
        public S700K_UnlockDifficult(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Unlock difficult"; }
        }

        public override double FaultConfidence(Record rec)
        {
            Waveform testing = rec.TraceByName("3 phase power").LinkedWaveform;
            Waveform basetrace = MainViewModel.BasetraceRecord.TraceByName("3 phase power").LinkedWaveform;
            // A test unlock mean below the base gives a negative delta. For example, 450 against
            // 500 with a median of 900 passes -50 and 900 on.
            double mTesting = new Mean().Calculate(testing, rec.Phases["unlock"]);
            double mBasetrace = new Mean().Calculate(basetrace, MainViewModel.BasetraceRecord.Phases["unlock"]);
            double deltaMean = mTesting - mBasetrace;
            double threshhold = new Median().Calculate(basetrace);
            return GetConfidence(deltaMean, threshhold);
        }
    }
}
