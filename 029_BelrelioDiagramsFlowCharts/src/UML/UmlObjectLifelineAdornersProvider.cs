using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.UML
{
	/// <summary>
	/// Provides an adorners provider fo <see cref="UmlObjectLifeline"/> elements
	/// </summary>
	[AdornersProvider (typeof (UmlObjectLifeline))]
	public class UmlObjectLifelineAdornersProvider : AdornersProvider<UmlObjectLifeline>
	{
		public override void GetAdorners (UmlObjectLifeline element, System.Collections.Generic.IList<Adorner> adorners)
		{
			base.GetAdorners (element, adorners);

			// The handle is refreshed when LineLength changes, as well as on geometry changes.
			this.AddAdornerPoint (adorners, element, GetLineControlPoint, SetLineControlPoint, "Location,Size,Rotation,LineLength");
		}

		/// <summary>
		/// Converts line end dispacement to external coords
		/// </summary>
		/// <param name="element"><see cref="UmlObjectLifeline"/> element</param>
		/// <returns>line end displacement in external coords</returns>
		public Vector2D GetLineControlPoint (UmlObjectLifeline element)
		{
			// The handle sits at LineEnd, which is given in internal coordinates.
			return element.ToExternalCoords (element.LineEnd);
		}

		/// <summary>
		/// Converts line end displacement to internal coordinates and updates the element
		/// </summary>
		/// <param name="element"><see cref="UmlObjectLifeline"/> element</param>
		/// <param name="value">line end displacement in external coords</param>
		public void SetLineControlPoint (UmlObjectLifeline element, Vector2D value)
		{
			// Only Y counts, measured below the header box. For a height of 40 and a handle at y =
			// 240, the length is 200. Dragging above the box makes it negative.
			element.AbsoluteLineLength = element.ToInternalCoords (value).Y - element.Size.Y;
		}
	}
}
