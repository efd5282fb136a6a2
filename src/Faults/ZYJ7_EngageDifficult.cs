
/*
 * Names the ZYJ7 engagement fault; FaultConfidence is inherited from Fault unchanged.
 */
namespace IxmeLia.Faults
{
    internal class ZYJ7_EngageDifficult : Fault
    {
        public ZYJ7_EngageDifficult(LogHandler log)
            : base(log)
        {
        }

        public override string Name
        {
            get { return "Engagement difficult"; }
        }
    }
}
