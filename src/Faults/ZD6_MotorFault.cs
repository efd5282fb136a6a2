/*
 * Scores a ZD6 motor fault by how much noisier the whole "Current 1" waveform is than the base
 * trace's.
 */
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    internal class ZD6_MotorFault : Fault
    {
        public ZD6_MotorFault(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Motor fault"; }
        }

        public override double FaultConfidence(Record rec)
        {
            var s = rec.TraceByName("Current 1").LinkedWaveform;
            var tmp = new Analysis.Parameters.Noisiness();
            var t = tmp.Calculate(s);
            var r = MainViewModel.BasetraceRecord.TraceByName("Current 1").LinkedWaveform;
            var tr = tmp.Calculate(r);
            // The base noisiness doubles as the threshold: a base of 2 and a test of 5 pass delta
            // 3 and threshold 2.
            return GetConfidence(t - tr, tr);
        }
    }
}
