/*
 * Labels a waveform point's shape; Populate tests points for Trough.
 */
namespace IxmeLia.Analysis.Features
{
	public enum PointType
    {
		Normal,
		Peak,
		Trough,
		Bend,
		Zero
	}
}
