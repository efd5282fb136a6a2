/*
 * Scores an S700K power fault by comparing each of the three voltage traces with the base trace's
 * during the "move" phase. Each difference is absolute, so a drop and a rise count alike. Each one
 * is judged against a quarter of that voltage's base mean, and the highest of the three
 * confidences is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxmeLia.Analysis;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    /// <summary>
    /// 电源故障曲线模型
    /// </summary>
    internal class S700K_PowerFault : Fault
    {
        public S700K_PowerFault(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Power fault"; }
        }

        public override double FaultConfidence(Record rec)
        {
            // All six voltage traces must exist, or TraceByName throws.
            Waveform s1 = rec.TraceByName("Voltage 1").LinkedWaveform;
            Waveform s2 = rec.TraceByName("Voltage 2").LinkedWaveform;
            Waveform s3 = rec.TraceByName("Voltage 3").LinkedWaveform;

            Waveform bs1 = MainViewModel.BasetraceRecord.TraceByName("Voltage 1").LinkedWaveform;
            Waveform bs2 = MainViewModel.BasetraceRecord.TraceByName("Voltage 2").LinkedWaveform;
            Waveform bs3 = MainViewModel.BasetraceRecord.TraceByName("Voltage 3").LinkedWaveform;


            double meanS1 = new Mean().Calculate(s1, rec.Phases["move"]);
            double meanS2 = new Mean().Calculate(s2, rec.Phases["move"]);
            double meanS3 = new Mean().Calculate(s3, rec.Phases["move"]);

            double meanbS1 = new Mean().Calculate(bs1, MainViewModel.BasetraceRecord.Phases["move"]);
            double meanbS2 = new Mean().Calculate(bs2, MainViewModel.BasetraceRecord.Phases["move"]);
            double meanbS3 = new Mean().Calculate(bs3, MainViewModel.BasetraceRecord.Phases["move"]);

            double deltaMean1 = Math.Abs(meanS1 - meanbS1);
            double deltaMean2 = Math.Abs(meanS2 - meanbS2);
            double deltaMean3 = Math.Abs(meanS3 - meanbS3);

            // The result is the highest of the three per-voltage confidences, not their average.
            // For example, base means of 380 each with test means of 380, 300 and 375 give deltas
            // 0, 80 and 5 against a threshold of 95 each.
            return new List<double> {GetConfidence(deltaMean1, meanbS1/4), GetConfidence(deltaMean2, meanbS2/4), GetConfidence(deltaMean3, meanbS3/4)}.Max();
        }
    }
}
