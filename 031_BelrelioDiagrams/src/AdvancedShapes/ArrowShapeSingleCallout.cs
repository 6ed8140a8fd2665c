using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Arrow callout shapes.
	/// </summary>
	[StoredClass("Diagrams.ArrowShapeSingleCallout")]
	public class ArrowShapeSingleCallout : TextBlockBase
	{
		/// <summary>
		/// Size of rect part.
		/// </summary>
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		public double RectangleSize
		{
			get { return (double)GetValue(RectangleSizePropertyKey); }
			set { SetValue(RectangleSizePropertyKey, value); }
		}

		/// <summary>
		/// Size of rect part relative to bounding box.
		/// </summary>
		public double RelativeRectangleSize
		{
			// The stored value is not clamped; reads clamp it to 0..1 so out-of-range stored
			// values still draw a valid shape.
			get { return RectangleSize.Clamp(0, 1); }
			set { RectangleSize = value.Clamp(0, 1); }
		}

		/// <summary>
		/// Absolute size of rect part.
		/// </summary>
		public double AbsoluteRectangleSize
		{
			// Fraction of the width taken by the rectangle part, e.g. 0.5 of a 200 wide shape
			// gives 100.
			get { return RelativeRectangleSize * Size.X; }
			set
			{
				// the width is zero, size shouldn't be changed
				if (Size.X < 1e-9)
					return;

				RelativeRectangleSize = value / Size.X;
			}
		}

		/// <summary>
		/// Size of arrow part. NOTE: other parameter might be limited!
		/// </summary>
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		public double ArrowWidth
		{
			get { return (double)GetValue(ArrowWidthPropertyKey); }
			set { SetValue(ArrowWidthPropertyKey, value); }
		}

		/// <summary>
		/// Size of arrow part relative to bounding box. NOTE: other parameter might be limited!
		/// </summary>
		public double RelativeArrowWidth
		{
			// Clamped to 0..0.5 because the shaft is inset from both the top and bottom edges;
			// above 0.5 the edges would cross.
			get { return ArrowWidth.Clamp(0, 0.5); }
			set { ArrowWidth = value.Clamp(0, 0.5); }
		}

		/// <summary>
		/// Absolute size of arrow part. NOTE: other parameter might be limited!
		/// </summary>
		public double AbsoluteArrowWidth
		{
			// Measured against the height, e.g. 0.4 of a 100 high shape gives a 40 inset from each
			// edge.
			get { return RelativeArrowWidth * Size.Y; }
			set
			{
				// the height is zero, size shouldn't be changed
				if (Size.Y < 1e-9)
					return;

				RelativeArrowWidth = value / Size.Y;
			}
		}

		/// <summary>
		/// The arrow cap.
		/// </summary>
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		[UpdatesLayout]
		public Vector2D ArrowCap
		{
			get { return (Vector2D)GetValue(ArrowCapPropertyKey); }
			set { SetValue(ArrowCapPropertyKey, value); }
		}

		/// <summary>
		/// The arrow cap.
		/// </summary>
		public Vector2D RelativeArrowCap
		{
			// Negative components are folded to positive, since the cap is mirrored about the
			// vertical centre.
			get { return ArrowCap.AbsComponents(); }
			set { ArrowCap = value.AbsComponents(); }
		}

		/// <summary>
		/// The arrow cap.
		/// </summary>
		public Vector2D AbsoluteArrowCap
		{
			// Converts to units, e.g. cap (0.2, 0.2) on a 200 by 100 shape gives (40, 20).
			get { return Size.MultiplyComponents(RelativeArrowCap); }
			set
			{
				// if the size is zero, the value shouldn't be changed
				if (Size.X * Size.Y < 1e-9)
					return;

				RelativeArrowCap = value.DivideComponents(Size);
			}
		}

		/// <summary>
		/// Gets the bounding box.
		/// </summary>
		/// <returns>Bounding box.</returns>
		public override Rectangle2D GetBoundingBox()
		{
			// The cap points are added because the tip region is measured from the left middle, so
			// it can reach outside the corner box.
			return GeometryUtilities.CalculateBounds(new[]
				{
					ToExternalCoords(Vector2D.Empty),
					ToExternalCoords(Size.MultiplyComponents(1, 0)),
					ToExternalCoords(Size.MultiplyComponents(0, 1)),
					ToExternalCoords(Size),
					ToExternalCoords(new Vector2D(0, Size.Y / 2) + AbsoluteArrowCap),
					ToExternalCoords(new Vector2D(0, Size.Y / 2) - AbsoluteArrowCap)
				});
		}

		/// <summary>
		/// Draws the shape content.
		/// </summary>
		/// <param name="context">Drawing context.</param>
		protected override void DrawContent(IDrawingContext context)
		{
			// the brush is selected in BlockBase
			this.DrawPolygon(context,
				Size.MultiplyComponents(1, 0),
				Size.MultiplyComponents(1, 1),
				Size.MultiplyComponents(1 - RelativeRectangleSize, 1),
				Size.MultiplyComponents(1 - RelativeRectangleSize, 1 - RelativeArrowWidth),
				Size.MultiplyComponents(RelativeArrowCap.X, 1 - RelativeArrowWidth),
				Size.MultiplyComponents(RelativeArrowCap.X, 0.5 + RelativeArrowCap.Y),
				Size.MultiplyComponents(0, 0.5),
				Size.MultiplyComponents(RelativeArrowCap.X, 0.5 - RelativeArrowCap.Y),
				Size.MultiplyComponents(RelativeArrowCap.X, RelativeArrowWidth),
				Size.MultiplyComponents(1 - RelativeRectangleSize, RelativeArrowWidth),
				Size.MultiplyComponents(1 - RelativeRectangleSize, 0));
		}

		/// <summary>
		/// Registers the ports.
		/// </summary>
		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			// Top and bottom ports sit at the middle of the rectangle part, which is anchored to
			// the right edge.
			RegisterPort(topPortName, () => Size.MultiplyComponents(new Vector2D(1 - RelativeRectangleSize / 2, 0)), 270);
			RegisterPort(bottomPortName, () => Size.MultiplyComponents(new Vector2D(1 - RelativeRectangleSize / 2, 1)), 90);
		}

		/// <summary>
		/// Defaults are fractions of the size, not units.
		/// </summary>
		public static readonly AutomatedPropertyKey RectangleSizePropertyKey = new AutomatedPropertyKey(0.5);
		public static readonly AutomatedPropertyKey ArrowWidthPropertyKey = new AutomatedPropertyKey(0.4);
		public static readonly AutomatedPropertyKey ArrowCapPropertyKey = new AutomatedPropertyKey(new Vector2D(0.2, 0.2));
	}
}
