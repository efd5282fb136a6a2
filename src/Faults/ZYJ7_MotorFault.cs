
/*
 * Names the ZYJ7 motor fault; FaultConfidence is inherited from Fault unchanged.
 */
namespace IxmeLia.Faults
{
    internal class ZYJ7_MotorFault : Fault
    {
        public ZYJ7_MotorFault(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Motor fault"; }
        }
    }
}
