/*
 * Flags a ZYJ7 oil-feed jam with the same rule as the jam model: 1 when the "Current 1" duration
 * is more than 1.5 times the base trace's, otherwise 0.
 */
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    /// <summary>
    /// 转辙机卡阻故障曲线模型
    /// </summary>
    internal class ZYJ7_OilFeedJam : Fault
    {
        public ZYJ7_OilFeedJam(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Oil feed jammed"; }
        }

        public override double FaultConfidence(Record rec)
        {
            var s = rec.TraceByName("Current 1").LinkedWaveform;
            var tmp = new Analysis.Parameters.Duration();
            var t = tmp.Calculate(s);
            var r = MainViewModel.BasetraceRecord.TraceByName("Current 1").LinkedWaveform;
            // One Duration instance measures both waveforms. For example, a base of 8 sets the
            // limit at 12, so a test of 12.5 returns 1.
            var tr = tmp.Calculate(r)*1.5;
            return t > tr ? 1 : 0;
        }
    }
}
