using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Provides adorners for ArrowShapeCallout visual element.
    /// </summary>
    [AdornersProvider(typeof(ArrowShapeCallout))]
    public class ArrowShapeCalloutAdornersProvider : AdornersProvider<ArrowShapeCallout>
    {
        /// <summary>
        /// Gets the adorners for the specified element and adds them to the collection.
        /// </summary>
        /// <param name="element">The element to get adorners for.</param>
        /// <param name="adorners">The collection of adorners to add the new adorners to.</param>
        public override void GetAdorners(ArrowShapeCallout element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            // The listed property names are the changes that make the adorner positions recompute.
            this.AddAdornerPoint(adorners, element, GetRectangleControlPoint,
                SetRectangleControlPoint, "Location,Size,Rotation,RectangleSize,ArrowWidth,ArrowCap");

            this.AddAdornerPoint(adorners, element, GetArrowWidthControlPoint,
                SetArrowWidthControlPoint, "Location,Size,Rotation,RectangleSize,ArrowWidth,ArrowCap");

            this.AddAdornerPoint(adorners, element, GetArrowCapControlPoint,
                SetArrowCapControlPoint, "Location,Size,Rotation,RectangleSize,ArrowWidth,ArrowCap");
        }

        /// <summary>
        /// Gets the control point for the rectangle corner in an Arrow Shape Callout.
        /// </summary>
        /// <param name="element">The Arrow Shape Callout element.</param>
        /// <returns>The control point for the rectangle corner.</returns>
        public Vector2D GetRectangleControlPoint(ArrowShapeCallout element)
        {
            // Only the default callout kind keeps the handle on the top edge. Any other kind
            // places it diagonally, at the same fraction on both axes.
            if (element.CalloutKind != default(ArrowShapeCalloutKind))
                return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeRectangleSize,
                    element.RelativeRectangleSize));

            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeRectangleSize,0));
        }

        /// <summary>
        /// Sets the rectangle size of an Arrow Shape Callout element.
        /// </summary>
        /// <param name="element">The Arrow Shape Callout element.</param>
        /// <param name="value">The new rectangle size value.</param>
        public void SetRectangleControlPoint(ArrowShapeCallout element, Vector2D value)
        {
            // Skipped for zero width, since the division would give infinity or NaN. Only X is
            // kept, so a vertical drag has no effect.
            if (Math.Abs(element.Size.X) < 0.000000001d)
                return;

            // Stored as a fraction of the width. For example, with width 200 and the point at x =
            // 50, the value is 0.25.
            element.RelativeRectangleSize = element.ToInternalCoords(value).X / element.Size.X;
        }

        /// <summary>
        /// Gets the control point the arrow width in an Arrow Shape Callout element.
        /// </summary>
        /// <param name="element">The Arrow Shape Callout element.</param>
        /// <returns>The control point for the arrow width.</returns>
        public Vector2D GetArrowWidthControlPoint(ArrowShapeCallout element)
        {
            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeRectangleSize,
                element.RelativeArrowWidth));
        }

        /// <summary>
        /// Sets the control point for the arrow width in an Arrow Shape Callout element.
        /// </summary>
        /// <param name="element">The Arrow Shape Callout element.</param>
        /// <param name="value">The new value for the arrow width control point.</param>
        public void SetArrowWidthControlPoint(ArrowShapeCallout element, Vector2D value)
        {
            if (Math.Abs(element.Size.Y) < 0.000000001d)
                return;

            // Only the Y coordinate of the drag is used, stored as a fraction of the height.
            element.RelativeArrowWidth = element.ToInternalCoords(value).Y / element.Size.Y;
        }

        /// <summary>
        /// Gets the control point for the arrow cap of an Arrow Shape Callout element.
        /// </summary>
        /// <param name="element">The Arrow Shape Callout element.</param>
        /// <returns>The control point for the arrow cap.</returns>
        public Vector2D GetArrowCapControlPoint(ArrowShapeCallout element)
        {
            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeArrowCap));
        }

        /// <summary>
        /// Sets the control point for the arrow cap of an Arrow Shape Callout element.
        /// </summary>
        /// <param name="element">The Arrow Shape Callout element.</param>
        /// <param name="value">The new value for the arrow cap control point.</param>
        public void SetArrowCapControlPoint(ArrowShapeCallout element, Vector2D value)
        {
            // One test guards both divisions, because the product is near zero whenever either
            // side is near zero.
            if (Math.Abs(element.Size.X * element.Size.Y) < 0.000000001d)
                return;

            // Both coordinates are stored as fractions of Size, so the cap moves with the element
            // when it is resized.
            element.RelativeArrowCap = element.ToInternalCoords(value).DivideComponents(element.Size);

        }
    }
}
