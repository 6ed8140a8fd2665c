/*
 * Adds one draggable point to a ring that sets its AbsoluteWidth. The point sits at the horizontal
 * middle, AbsoluteWidth below the top in internal coordinates. The setter copies the dragged
 * internal Y straight into AbsoluteWidth and ignores X.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(Ring))]
    public class RingAdornersProvider : AdornersProvider<Ring>
    {
        public override void GetAdorners(Ring element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation");
        }

        public Vector2D GetControlPoint(Ring element)
        {
            return element.ToExternalCoords(new Vector2D(element.Size.X / 2, element.AbsoluteWidth));
        }

        public void SetControlPoint(Ring element, Vector2D value)
        {
            element.AbsoluteWidth = element.ToInternalCoords(value).Y;
        }
    }
}
