/*
 * Adds one draggable point to a container block's base adorners that edits its absolute corner
 * radius, converting between the block's internal and external coordinates.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Creates <see cref="ContainerBlock"/> adorners.
    /// </summary>
    [AdornersProvider(typeof(ContainerBlock))]
    public class ContainerBlockAdornersProvider : AdornersProvider<ContainerBlock>
    {
        public override void GetAdorners(ContainerBlock element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The listed properties are the ones that affect where the point sits: location and
            // rotation through the coordinate mapping, size and corner radius through the getter.
            this.AddAdornerPoint(adorners, element, this.GetRadiusControlPoint, this.SetRadiusControlPoint, "Location,Size,Rotation,CornerRadius");
        }

        /// <summary>
        /// In internal coordinates the point sits at x = corner radius on y = Size.Y; radius 8 on a
        /// 100×40 block gives (8, 40) before it is mapped out.
        /// </summary>
        public Vector2D GetRadiusControlPoint(ContainerBlock element)
        {
            return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
        }

        public void SetRadiusControlPoint(ContainerBlock element, Vector2D value)
        {
            // Only the X of the dragged point, in internal coordinates, becomes the new radius;
            // its Y is ignored.
            element.AbsoluteCornerRadius = element.ToInternalCoords(value).X;
        }
    }
}
