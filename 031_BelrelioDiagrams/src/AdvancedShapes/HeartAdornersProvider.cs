/*
 * Adds one heart handle that edits the top indent. The handle sits at half the width and at
 * RelativeTopIndent times the height. The setter keeps only the internal y, so with height 80 a
 * drag to y 20 stores 0.25.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes;

[AdornersProvider(typeof(Heart))]
public class HeartAdornersProvider : AdornersProvider<Heart> {
	public override void GetAdorners(Heart element, IList<Adorner> adorners) {		
		base.GetAdorners(element, adorners);
		this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, 
			$"{nameof(Heart.Location)},{nameof(Heart.Size)},{nameof(Heart.Rotation)},{nameof(Heart.TopIndent)}");
	}

	public Vector2D GetControlPoint(Heart element) {
		return element.ToExternalCoords(new Vector2D(element.Size.X / 2d, element.RelativeTopIndent * element.Size.Y));
	}

	public void SetControlPoint(Heart element, Vector2D value) {
		element.RelativeTopIndent = element.ToInternalCoords(value).Y / element.Size.Y;
	}
}
