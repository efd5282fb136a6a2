/*
 * Scores S700K movement resistance from the signed rise in mean three-phase power over the "move"
 * phase against the base trace, using the whole base waveform's median as threshold.
 */
using IxmeLia.Analysis;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    internal class S700K_MovementResistance : Fault
    {
        public S700K_MovementResistance(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "High movement resistance"; }
        }

        public override double FaultConfidence(Record rec)
        {
            Waveform testing = rec.TraceByName("3 phase power").LinkedWaveform;
            Waveform basetrace = MainViewModel.BasetraceRecord.TraceByName("3 phase power").LinkedWaveform;
            // Both records need a "move" phase. For example, means of 700 and 500 with a median of
            // 800 pass delta 200 and threshold 800 to GetConfidence.
            double mTesting = new Mean().Calculate(testing, rec.Phases["move"]);
            double mBasetrace = new Mean().Calculate(basetrace, MainViewModel.BasetraceRecord.Phases["move"]);
            double deltaMean = mTesting - mBasetrace;
            double threshhold = new Median().Calculate(basetrace);
            return GetConfidence(deltaMean, threshhold);
        }
    }
}
