/*
 * Adds one handle that sets a cube's ActualDepthVector as the offset from the (Size.X, 0) corner
 * of its internal box to the handle.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(CubePseudo3DElement))]
	public class CubePseudo3DElementAdornersProvider : AdornersProvider<CubePseudo3DElement>
	{
		public override void GetAdorners(CubePseudo3DElement element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation,DepthVector");
		}

		public Vector2D GetControlPoint(CubePseudo3DElement element)
		{
			var rect = new Rectangle2D(Vector2D.Empty, element.Size);
			// Only the drawn handle is clamped into the box, so it stays inside even when the
			// depth reaches past it. Size (100, 80) with depth (20, -15) puts it at (80, 15).
			return element.ToExternalCoords(rect.Clamp(new Vector2D(element.Size.X, 0) - element.ActualDepthVector));
		}

		public void SetControlPoint(CubePseudo3DElement element, Vector2D value)
		{
			element.ActualDepthVector = new Vector2D(element.Size.X, 0) - element.ToInternalCoords(value);
		}
	}
}
