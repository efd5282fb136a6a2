/*
 * Gives the range length in samples, not seconds, as end minus start.
 */
namespace IxmeLia.Analysis.Parameters
{
    class Duration : Parameter
    {
        public override string Name { get { return "Duration"; } }

        public override double Calculate(Waveform aw, int start, int end)
        {
            return end - start;
        }
    }

}
