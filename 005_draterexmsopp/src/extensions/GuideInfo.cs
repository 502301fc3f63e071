/*
 * Holds one guide's position and its orientation as a mutable pair.
 */
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.extensions
{

	public class GuideInfo
	{
		public GuideInfo(float position, PpGuideOrientation orientation)
		{
			Position = position;
			Orientation = orientation;
		}

		public PpGuideOrientation Orientation { get; set; }

		public float Position { get; set; }
	}
}
