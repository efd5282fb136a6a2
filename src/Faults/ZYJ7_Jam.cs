/*
 * Flags a ZYJ7 jam by returning 1 when the "Current 1" duration is more than 1.5 times the base
 * trace's, otherwise 0.
 */
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    /// <summary>
    /// 转辙机卡阻故障曲线模型
    /// </summary>
    internal class ZYJ7_Jam : Fault
    {
        public ZYJ7_Jam(LogHandler log)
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
            // For example, a base duration of 6 sets the limit at 9: a test duration of 9 returns
            // 0, and 9.5 returns 1.
            var tr = tmp.Calculate(r)*1.5;
            return t > tr ? 1 : 0;
        }
    }
}
