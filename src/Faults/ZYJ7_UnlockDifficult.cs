
/*
 * Names the ZYJ7 unlock fault; FaultConfidence is inherited from Fault unchanged.
 */
namespace IxmeLia.Faults
{
    internal class ZYJ7_UnlockDifficult : Fault
    {
        public ZYJ7_UnlockDifficult(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Unlock difficult"; }
        }
    }
}
