namespace Belrelio.Diagrams.AdvancedShapes
{
    using System.Collections.Generic;
    using Belrelio;
    using Belrelio.Drawing;

    /// <summary>
    /// Provides the editor adorners for the management of move coller points.
    /// </summary>
    [AdornersProvider(typeof(RectangleCallout))]
    public class RectangleCalloutAdornersProvider : AdornersProvider<RectangleCallout>
    {
        /// <summary>
        /// Gets the adorners for main callout control point.
        /// </summary>
        /// <param name="element">Element for which to get adorners.</param>
        /// <param name="adorners">Adorners list.</param>
        public override void GetAdorners(RectangleCallout element, IList<Adorner> adorners)
        {
            // The base adorners come first, so the two control-point handles are added after
            // whatever the base provider supplies.
            base.GetAdorners(element, adorners);
            // The comma-separated names appear to list the properties whose change should refresh
            // this handle; the control point itself is among them because dragging it moves the
            // handle.
            this.AddAdornerPoint(adorners, element, GetLeftControlPoint, SetLeftControlPoint, "Location,Size,Rotation,ControlPoint");
            this.AddAdornerPoint(adorners, element, GetRightControlPoint, SetRightControlPoint, "Location,Size,Rotation,ControlPoint");
        }

        /// <summary>
        /// Gets the left control point.
        /// </summary>
        /// <param name="element">The element.</param>
        public Vector2D GetLeftControlPoint(RectangleCallout element)
        {
            // The control point is stored in the element's internal coordinates, so it is mapped
            // out through location, size and rotation before the editor draws the handle.
            return element.ToExternalCoords(element.LeftControlPoint);
        }

        /// <summary>
        /// Sets the left control point.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public void SetLeftControlPoint(RectangleCallout element, Vector2D value)
        {
            // The dragged position arrives in external coordinates and is mapped back, so the
            // stored point stays independent of the element's placement and rotation.
            element.LeftControlPoint = element.ToInternalCoords(value);
        }

        /// <summary>
        /// Gets the right control point.
        /// </summary>
        /// <param name="element">The element.</param>
        public Vector2D GetRightControlPoint(RectangleCallout element)
        {
            return element.ToExternalCoords(element.RightControlPoint);
        }

        /// <summary>
        /// Sets the right control point.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public void SetRightControlPoint(RectangleCallout element, Vector2D value)
        {
            element.RightControlPoint = element.ToInternalCoords(value);
        }
    }
}
