
/*
 * Names the ZD6 indicating-circuit high-resistance fault and inherits Fault's FaultConfidence
 * without overriding it.
 */
namespace IxmeLia.Faults
{
    internal class ZD6_IndicatingFault : Fault
    {
        public ZD6_IndicatingFault(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Indicating circuit high resistance"; }
        }
    }
}
