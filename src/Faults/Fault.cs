/*
 * Base class for fault checks on a Record. Subclasses give a Name and can override
 * FaultConfidence, which returns 0 by default, using GetConfidence to turn a raw score into a
 * value from 0 to 1.
 */
using System.Collections.Generic;
using IxmeLia.Controls;
using IxmeLia.Plots;

namespace IxmeLia.Faults
{
    public abstract class Fault
    {
        protected LogHandler Log;

        public Fault(LogHandler log)
        {
            Log = log;
        }

        abstract public string Name
        {
            get;
        }

        string RequiresBasetrace
        {
            get;
        }

        List<string> RequiredSensors
        {
            get;
        }

        public virtual double FaultConfidence(Record rec)
        {
            return 0;
        }

        /// <summary>
        /// Divides score by max and clamps the result to 0..1: a score of 3 out of 4 gives 0.75, 6
        /// out of 4 gives 1 and -2 gives 0.
        /// </summary>
        protected double GetConfidence(double score, double max)
        {
            var res = score / max;
            res = res < 0 ? 0 : res;
            res = res > 1 ? 1 : res;
            return res;
        }
    }
}
