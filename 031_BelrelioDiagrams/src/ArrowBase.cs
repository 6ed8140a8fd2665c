using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Base class for all arrows containing two points and one middle point
	/// </summary>
	public abstract class ArrowBase : TextConnectionBase, ISupportFill
	{
		/// <summary>
		/// Fill of arrow
		/// </summary>
		public static readonly AutomatedPropertyKey FillPropertyKey = new AutomatedPropertyKey();

		[UpdatesVisuals]
		[Styled(typeof(ISupportFill))]
		[AutomatedProperty]
		public FillPattern Fill
		{
			get { return (FillPattern)GetValue(FillPropertyKey); }
			set { SetValue(FillPropertyKey, value); }
		}

		public Rectangle2D GetBaseRectangle()
		{
			// Normalised so the width and height are not negative even when EndPoint lies left of
			// or above StartPoint.
			return new Rectangle2D(StartPoint, EndPoint - StartPoint).GetPositiveRectangle();
		}

		public override double GetTextAngle()
		{
			double angle = GeometryUtilities.ConvertToDegrees((EndPoint - StartPoint).Angle);
			// Flips text by 180 degrees for arrows pointing roughly leftwards so labels are not
			// drawn upside down; the range is 90 to 265, not symmetric.
			if (angle > 90 && angle < 265)
			{
				angle += 180;
			}

			return angle;
		}
	}
}
