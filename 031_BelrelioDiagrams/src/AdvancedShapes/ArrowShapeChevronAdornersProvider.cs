using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Represents an adorner provider for an arrow shape chevron.
    /// </summary>
    [AdornersProvider(typeof(ArrowShapeChevron))]
    public class ArrowShapeChevronAdornersProvider : AdornersProvider<ArrowShapeChevron>
    {
        /// <summary>
        /// Gets the adorners for the specified element and adds them to the collection.
        /// </summary>
        /// <param name="element">The element to get adorners for.</param>
        /// <param name="adorners">The collection of adorners to add the new adorners to.</param>
        public override void GetAdorners(ArrowShapeChevron element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, GetControlPoint,
                SetControlPoint, "Location,Size,Rotation,ChevronSize");

        }

        /// <summary>
        /// Gets the control point of the chevron size for the specified arrow shape chevron.
        /// </summary>
        /// <param name="element">The arrow shape chevron.</param>
        /// <returns>The control point of the chevron size.</returns>
        public Vector2D GetControlPoint(ArrowShapeChevron element)
        {
            // The handle sits on the top edge at the chevron's relative position along X.
            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeChevronSize,0));
        }

        /// <summary>
        /// Sets the control point for the chevron size of an Arrow Shape Chevron element.
        /// </summary>
        /// <param name="element">The Arrow Shape Chevron element.</param>
        /// <param name="value">The new value for the control point.</param>
        public void SetControlPoint(ArrowShapeChevron element, Vector2D value)
        {
            // Writes the absolute size in local units, and only the X coordinate is used. Any
            // limiting of the value is left to the AbsoluteChevronSize setter.
            element.AbsoluteChevronSize = element.ToInternalCoords(value).X;
        }
    }
}
