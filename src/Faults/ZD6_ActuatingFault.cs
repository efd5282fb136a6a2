
/*
 * Names the ZD6 actuating-circuit high-resistance fault and inherits Fault's FaultConfidence
 * without overriding it.
 */
namespace IxmeLia.Faults
{
    internal class ZD6_ActuatingFault : Fault
    {
        public ZD6_ActuatingFault(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Actuating circuit high resistance"; }
        }
    }
}
