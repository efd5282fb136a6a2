/*
 * Labels a point's neighbouring transition; phase splitting reads Rise and Fall.
 */
namespace IxmeLia.Analysis.Features
{
	public enum TransitionType
    {
		Normal,
		Flat,
		Noise,
		Rise,
		Fall
	}
}
