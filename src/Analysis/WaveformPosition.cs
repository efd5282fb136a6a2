/*
 * Positions within a waveform, with None as the default zero value.
 */
namespace IxmeLia.Analysis
{
	public enum WaveformPosition
    {
		None,
		Start,
		During,
		End
	}
}
