/*
 * Names a fault without overriding FaultConfidence, so its confidence is the base value 0.
 */
using IxmeLia.Controls;
using IxmeLia.Plots;

namespace IxmeLia.Faults
{
    class S700K_ActuatingFault : Fault
    {
        public S700K_ActuatingFault(LogHandler log) : base(log)
        { }

        public override string Name => "Actuating circuit high resistance";
    }
}
