namespace Belrelio.Diagrams.AdvancedShapes
{
    using System.Collections.Generic;
    using Belrelio;
    using Belrelio.Drawing;

    /// <summary>
    /// Provides the editor adorners for the moon diagram item.
    /// </summary>
    [AdornersProvider(typeof(Moon))]
    public class MoonAdornersProvider : AdornersProvider<Moon>
    {
        /// <summary>
        /// Gets the adorners for moon item.
        /// </summary>
        /// <param name="element">Element for which to get adorners.</param>
        /// <param name="adorners">Adorners list.</param>
        public override void GetAdorners(Moon element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint,  "Location,Size,Rotation,R");
        }

        /// <summary>
        /// Gets the control point.
        /// </summary>
        /// <param name="element">The element.</param>
        public Vector2D GetControlPoint(Moon element)
        {
            // The handle sits at mid-height, horizontally at RelativeR of the width; with width
            // 100 and RelativeR 0.3 it is at x = 30.
            var v = element.Size.MultiplyComponents(new Vector2D(element.RelativeR, 0.5));
            return element.ToExternalCoords(v);
        }

        /// <summary>
        /// Sets the control point.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public void SetControlPoint(Moon element, Vector2D value)
        {
            // A near-zero area means a zero width or height is possible, and dividing by the size
            // below would give an infinite or NaN radius, so the drag is ignored.
            if (element.Square < 1E-9)
            {
                return;
            }

            Vector2D v = element.ToInternalCoords(value);
            v = v.DivideComponents(element.Size);
            // Only the horizontal fraction is kept; the vertical part of the drag is discarded so
            // the handle stays on the mid line.
            element.RelativeR = v.X;
        }
    }
}
