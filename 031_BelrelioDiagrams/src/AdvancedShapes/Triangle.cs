using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Represents triangle.
	/// </summary>
	[StoredClass("Diagrams.Triangle")]
	public class Triangle : PolygonBase
	{
		public static readonly AutomatedPropertyKey IsRightPropertyKey = new AutomatedPropertyKey();

		/// <summary>
		/// Gets or sets value indicating whether the triangle is right.
		/// </summary>
		[UpdatesVisuals]
		[AutomatedProperty(DefaultValue = false, IsNotNull = true)]
		public bool IsRight
		{
			get { return (bool)GetValue(IsRightPropertyKey); }
			set { SetValue(IsRightPropertyKey, value); }
		}

		/// <summary>
		/// Gets array of points which represent element's shape.
		/// </summary>
		public override Vector2D[] GetPoints()
		{
			// A right triangle keeps its right angle at the bottom-left corner; otherwise the apex
			// is centred at the top.
			if (IsRight)
			{
				return new Vector2D[] { new Vector2D(0, 0), new Vector2D(0, Size.Y), new Vector2D(Size.X, Size.Y) };
			}
			else
			{
				return new Vector2D[] { new Vector2D(Size.X / 2, 0), new Vector2D(0, Size.Y), new Vector2D(Size.X, Size.Y) };
			}
		}
	}
}
