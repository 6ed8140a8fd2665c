/*
 * Holds a single point as a settable property.
 */
namespace Belrelio.Drawing
{
	public class SnapPointData
	{
		public Vector2D Point { get; set; }
	}
}
