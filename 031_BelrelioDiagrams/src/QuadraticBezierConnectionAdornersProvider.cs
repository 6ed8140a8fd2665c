using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides adorners for <see cref="QuadraticBezierConnection"/>.
    /// </summary>
    [AdornersProvider(typeof(QuadraticBezierConnection))]
    public class QuadraticBezierConnectionAdornersProvider : AdornersProvider<QuadraticBezierConnection>
	{
        /// <inheritdoc/>
        public override void GetAdorners(QuadraticBezierConnection element, IList<Adorner> adorners)
		{
			// The base adorners come first, and the control-point handle is added on top of them.
			base.GetAdorners(element, adorners);
			// The comma-separated names are the members that, besides the control point, affect
			// this handle.
			this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "StartPoint,EndPoint");

            // This handle lets the label be dragged along the curve.
            adorners.Add(new ConnectionTextPositionAdorner(this.Container, element));
        }

        /// <summary>
        /// Gets the control point. 
        /// </summary>
        /// <param name="element">The parent diagram element.</param>
        /// <returns>The point.</returns>
        public Vector2D GetControlPoint(QuadraticBezierConnection element)
        {
            return element.ControlPoint;
        }

        /// <summary>
        /// Sets the control point. 
        /// </summary>
        /// <param name="element">The parent diagram element.</param>
        /// <param name="value">The new vlaue of the control point.</param>
        public void SetControlPoint(QuadraticBezierConnection element, Vector2D value)
        {
            element.ControlPoint = value;
        }
    }
}
