
/*
 * Names the ZYJ7 indicating-circuit high-resistance fault and inherits Fault's FaultConfidence
 * without overriding it.
 */
namespace IxmeLia.Faults
{
    internal class ZYJ7_IndicatingFault : Fault
    {
        public ZYJ7_IndicatingFault(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Indicating circuit high resistance"; }
        }
    }
}
