/*
 * Margin inset for rotated bounds. The left-top offset is rotated by the bounds' rotation, so the
 * box moves along its own axes, while the size shrinks unrotated and the rotation is kept.
 */
namespace Belrelio.Drawing
{
	public static class MarginsHelper
	{
		public static LogicalBounds ApplyMargins (this LogicalBounds bounds, Margins margins)
		{
			return new LogicalBounds {
				Location = bounds.Location + (new Vector2D (margins.Left, margins.Top).Rotate(bounds.Rotation.ConvertToRadians())),
				Size = bounds.Size - new Vector2D (margins.Left + margins.Right, margins.Top + margins.Bottom),
				Rotation = bounds.Rotation
			};
		}
	}
}
