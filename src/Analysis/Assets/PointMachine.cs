/*
 * Abstract base for point machine types: each subclass supplies a Name, which ToString returns,
 * and fills itself from a Controls.Record and its Waveform through Populate, sharing the injected
 * log handler and a fault list that starts empty.
 */
using IxmeLia.Analysis.Features;
using IxmeLia.Faults;
using System.Collections.Generic;

namespace IxmeLia.Analysis.Assets
{
    /// <summary>
    /// An electric device used to move points
    /// </summary>
    public abstract class PointMachine
    {
        protected LogHandler Log;
        public List<Fault> Faults { get; set; }

        public abstract string Name { get; }

        public abstract void Populate(Controls.Record rec, Waveform wf);

        public override string ToString()
        {
            return Name;
        }

        public PointMachine(LogHandler log)
        {
            Log = log;
            Faults = new List<Fault>();
        }
    }
}
