namespace Belrelio.Diagrams.AdvancedShapes
{
    using System.Collections.Generic;
    using Belrelio;
    using Belrelio.Drawing;

    /// <summary>
    /// Provides the editor adorners for the heart diagram item.
    /// </summary>
    [AdornersProvider(typeof(Heart))]
    public class HeartAdornersProvider : AdornersProvider<Heart>
    {
        /// <summary>
        /// Gets the adorners for heart item.
        /// </summary>
        /// <param name="element">Element for which to get adorners.</param>
        /// <param name="adorners">Adorners list.</param>
        public override void GetAdorners(Heart element, IList<Adorner> adorners)
        {
            // The single handle is added after the base adorners and refreshes when the top indent
            // changes.
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint,  "Location,Size,Rotation,TopIndent");
        }

        /// <summary>
        /// Gets the control point.
        /// </summary>
        /// <param name="element">The element.</param>
        public Vector2D GetControlPoint(Heart element)
        {
            // The handle sits on the vertical centre line, at the top indent as a fraction of
            // height; with height 200 and indent 0.25 it lies 50 units down.
            return element.ToExternalCoords(new Vector2D(element.Size.X / 2.0, element.RelativeTopIndent * element.Size.Y));
        }

        /// <summary>
        /// Sets the control point.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public void SetControlPoint(Heart element, Vector2D value)
        {
            // Only the vertical part of the drag is used, divided by height to keep the indent
            // relative; a zero height gives an infinite or NaN indent here.
            element.RelativeTopIndent = element.ToInternalCoords(value).Y / element.Size.Y;
        }
    }
}
