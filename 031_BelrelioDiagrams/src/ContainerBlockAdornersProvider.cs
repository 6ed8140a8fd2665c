using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides adorners for <see cref="ContainerBlock"/>.
    /// </summary>
    [AdornersProvider(typeof(ContainerBlock))]
    public class ContainerBlockAdornersProvider : AdornersProvider<ContainerBlock>
    {
        /// <inheritdoc />
        public override void GetAdorners(ContainerBlock element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The handle depends on location, size, rotation and corner radius, so a change to any
            // of these moves it.
            this.AddAdornerPoint(adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, "Location,Size,Rotation,CornerRadius");
        }

        /// <summary>
        /// Gets the radius control point. 
        /// </summary>
        /// <param name="element">The parent diagram element.</param>
        /// <returns>The point.</returns>
        public Vector2D GetRadiusControlPoint(ContainerBlock element)
        {
            // The handle sits on the bottom edge, at a distance of AbsoluteCornerRadius from the
            // left corner, in the block's own rotated frame.
            return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
        }

        /// <summary>
        /// Sets the radius control point. 
        /// </summary>
        /// <param name="element">The parent diagram element.</param>
        /// <param name="value">The new vlaue of the radius control point.</param>
        public void SetRadiusControlPoint(ContainerBlock element, Vector2D value)
        {
            // Only the X of the local position is kept, so dragging the handle off the edge still
            // changes just the radius.
            element.AbsoluteCornerRadius = element.ToInternalCoords(value).X;
        }
    }
}
