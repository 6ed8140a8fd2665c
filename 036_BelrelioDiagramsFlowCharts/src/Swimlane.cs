/*
 * Draws a lane with a header band whose thickness is HeaderSize. The band runs across the top when
 * the lane is Vertical and down the left side otherwise. AbsoluteHeaderSize clamps that thickness
 * to the lane's size, and TextBounds and the drawing both read it, so the text area, the filled
 * band and the divider agree.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.Swimlane")]
	public class Swimlane : SwimlaneBase
	{
		/// <summary>
		/// Key under which HeaderSize is stored; the property defaults to 40 and may not be null.
		/// </summary>
		public static readonly AutomatedPropertyKey HeaderSizePropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = 40, IsNotNull = true)]
		[UpdatesVisuals]
		public double HeaderSize
		{
			get { return (double) GetValue(HeaderSizePropertyKey); }
			set { SetValue(HeaderSizePropertyKey, value); }
		}

		public double AbsoluteHeaderSize
		{
			get
			{
				// A horizontal lane's header spans the width, so the width is the limit;
				// HeaderSize 40 on a 30-wide lane yields 30.
				if (Orientation == SwimlaneOrientation.Horizontal)
					return MathUtilities.Clamp(HeaderSize, 0, Size.X);
				return MathUtilities.Clamp(HeaderSize, 0, Size.Y);
			}
			set
			{
				// Values set here are clamped before they are stored, unlike a direct HeaderSize
				// assignment.
				if (Orientation == SwimlaneOrientation.Vertical)
					HeaderSize = MathUtilities.Clamp(value, 0, Size.Y);
				else
					HeaderSize = MathUtilities.Clamp(value, 0, Size.X);
			}
		}
		public override Rectangle2D TextBounds
		{
			get
			{
				if (Orientation == SwimlaneOrientation.Vertical)
					return new Rectangle2D(Vector2D.Empty, new Vector2D(Size.X, AbsoluteHeaderSize));
				return new Rectangle2D(Vector2D.Empty, new Vector2D(AbsoluteHeaderSize, Size.Y));
			}
		}

		#region Drawing
		protected override void DrawContent(IDrawingContext context)
		{
		    // Fills only the header band, with a transparent pen; the outline and divider are
		    // drawn afterwards.
		    context.DrawRectangle(TextBounds.Location, TextBounds.Size, 0, Fill, Pen.Transparent);
			this.DrawClosedPolyLine(context, new []{Vector2D.Empty, Size.MultiplyComponents(0, 1), Size, Size.MultiplyComponents(1, 0)});
			if (Orientation == SwimlaneOrientation.Horizontal)
				this.DrawLine(context, new Vector2D(AbsoluteHeaderSize, 0), new Vector2D(AbsoluteHeaderSize, Size.Y));
			else
				this.DrawLine(context, new Vector2D(0, AbsoluteHeaderSize), new Vector2D(Size.X, AbsoluteHeaderSize));
		}
		#endregion Drawing
		public override LayoutElementIgnoreKind LayoutElementIgnoreKind
		{
			get { return LayoutElementIgnoreKind.HorizontalOnly; }
		}

	}
}
