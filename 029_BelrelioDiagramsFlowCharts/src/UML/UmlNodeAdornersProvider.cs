using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.UML
{
	/// <summary>
	/// Provides an adorners provider fo <see cref="UmlNode"/> elements
	/// </summary>
	[AdornersProvider (typeof (UmlNode))]
	public class UmlNodeAdornersProvider : AdornersProvider<UmlNode>
	{
		public override void GetAdorners (UmlNode element, System.Collections.Generic.IList<Adorner> adorners)
		{
			base.GetAdorners (element, adorners);

			// Add a control point
			this.AddAdornerPoint (adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,ControlPoint");
		}

		/// <summary>
		/// Compute a control point value from internal to external coordinates
		/// </summary>
		/// <param name="element"><see cref="UmlNode"/> element</param>
		/// <returns>a control point</returns>
		public Vector2D GetControlPoint (UmlNode element)
		{
			// AbsoluteControlPoint is an offset from the top-right corner, which is at (width, 0).
			return element.ToExternalCoords (element.Size.MultiplyComponents (1, 0) + element.AbsoluteControlPoint);
		}

		/// <summary>
		/// Updates control point value from external to internal coordinates
		/// </summary>
		/// <param name="element"><see cref="UmlNode"/> element</param>
		/// <param name="value">a control point</param>
		public void SetControlPoint (UmlNode element, Vector2D value)
		{
			// For a width of 100 and a handle at (110, -10), the control point becomes (10, -10).
			element.AbsoluteControlPoint = element.ToInternalCoords (value) - element.Size.MultiplyComponents (1, 0);
		}
	}
}
