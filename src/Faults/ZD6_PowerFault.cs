/*
 * Scores a ZD6 power fault by how far the mean of "Voltage 1" during "move" departs from the base
 * trace, in either direction.
 */
using System;
using IxmeLia.Analysis;
using IxmeLia.Analysis.Parameters;
using IxmeLia.Controls;

namespace IxmeLia.Faults
{
    internal class ZD6_PowerFault : Fault
    {
        public ZD6_PowerFault(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Power fault"; }
        }

        public override double FaultConfidence(Record rec)
        {
            Waveform testing = rec.TraceByName("Voltage 1").LinkedWaveform;
            Waveform basetrace = MainViewModel.BasetraceRecord.TraceByName("Voltage 1").LinkedWaveform;
            double mTesting = new Mean().Calculate(testing, rec.Phases["move"]);
            double mBasetrace = new Mean().Calculate(basetrace, MainViewModel.BasetraceRecord.Phases["move"]);
            // The threshold is a quarter of the base mean; for example, a base of 220 and a test
            // of 180 give delta 40 against 55.
            double deltaMean = Math.Abs(mTesting - mBasetrace);
            return GetConfidence(deltaMean, mBasetrace / 4);
        }
    }
}
