/*
 * Flags a ZD6 jam by returning 1 when the "Current 1" duration exceeds 1.5 times the base trace's,
 * otherwise 0.
 */
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    internal class ZD6_Jam : Fault
    {
        public ZD6_Jam(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Switch jammed"; }
        }

        public override double FaultConfidence(Record rec)
        {
            var s = rec.TraceByName("Current 1").LinkedWaveform;
            var tmp = new Analysis.Parameters.Duration();
            var t = tmp.Calculate(s);
            var r = MainViewModel.BasetraceRecord.TraceByName("Current 1").LinkedWaveform;
            // For example, a base duration of 10 gives a limit of 15, and a test duration of
            // exactly 15 still returns 0.
            var tr = tmp.Calculate(r)*1.5;
            return t > tr ? 1 : 0;
        }
    }
}
