namespace Belrelio.Diagrams.AdvancedShapes
{
    using System.Collections.Generic;
    using Belrelio;
    using Belrelio.Drawing;

    /// <summary>
    /// Provides the editor adorners for the sun diagram item.
    /// </summary>
    [AdornersProvider(typeof(Sun))]
    public class SunAdornersProvider : AdornersProvider<Sun>
    {
        /// <summary>
        /// Gets the adorners for sun item.
        /// </summary>
        /// <param name="element">Element for which to get adorners.</param>
        /// <param name="adorners">Adorners list.</param>
        public override void GetAdorners(Sun element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,R1");
        }

        /// <summary>
        /// Gets the control point.
        /// </summary>
        /// <param name="element">The element.</param>
        public Vector2D GetControlPoint(Sun element)
        {
            // The handle sits at mid-height, x = (0.5 - 0.5 * RelativeR1) of the width; with width
            // 100 and RelativeR1 0.4 it is at x = 30, moving left as R1 grows.
            var v = element.Size.MultiplyComponents(new Vector2D(0.5 - 0.5 * element.RelativeR1, 0.5));
            return element.ToExternalCoords(v);
        }

        /// <summary>
        /// Sets the control point.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public void SetControlPoint(Sun element, Vector2D value)
        {
            // A near-zero area means division by a zero dimension is possible below, so the drag
            // is ignored instead of producing an infinite or NaN value.
            if (element.Square < 1E-9)
            {
                return;
            }

            Vector2D v = element.ToInternalCoords(value);
            v = v.DivideComponents(element.Size);
            // This inverts the getter's formula: x fraction 0.3 gives (0.5 - 0.3) * 2 = 0.4; a
            // drag right of the centre gives a negative value.
            element.RelativeR1 = (0.5 - v.X) * 2;
        }
    }
}
