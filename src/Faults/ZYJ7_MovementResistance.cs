
/*
 * Names the ZYJ7 movement-resistance fault and inherits Fault's FaultConfidence without overriding
 * it.
 */
namespace IxmeLia.Faults
{
    internal class ZYJ7_MovementResistance : Fault
    {
        public ZYJ7_MovementResistance(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "High movement resistance"; }
        }
    }
}
