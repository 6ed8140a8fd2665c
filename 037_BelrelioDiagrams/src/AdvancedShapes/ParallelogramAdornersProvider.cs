/*
 * Adds one handle on the parallelogram's top edge whose x position sets RelativeDisplacement as a
 * fraction of the width.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(Parallelogram))]
    public class ParallelogramAdornersProvider : AdornersProvider<Parallelogram>
    {
        public override void GetAdorners(Parallelogram element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation");
        }

        //Control adorner for parallelogram shape relative displacement
        public Vector2D GetControlPoint(Parallelogram element)
        {
            return element.ToExternalCoords(new Vector2D(element.Size.X*element.RelativeDisplacement, 0));
        }

        //Modification of parallelogram shape relative displacement
        public void SetControlPoint(Parallelogram element, Vector2D value)
        {
            Vector2D p = element.Size;
            // A width below 1e-9 leaves the displacement unchanged, which avoids dividing by a
            // near-zero size; otherwise a drag to internal x = 50 on a 200-wide shape gives 0.25.
            if (p.X<1e-9)
                return;
            element.RelativeDisplacement = element.ToInternalCoords(value).X / element.Size.X;
        }
    }
}
