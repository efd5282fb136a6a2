/*
 * Trace kinds, point or waveform; Unknown is the default value.
 */
namespace IxmeLia.Controls
{
	public enum TraceTypes
    {
		Unknown,
		Point,
		Waveform
	}
}
