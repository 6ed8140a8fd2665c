/*
 * Adds one drag handle to a cylinder that edits its vertical radius. The handle sits at the
 * horizontal center, twice the radius down in internal coordinates, and converts to and from
 * external coordinates.
 */
using System.Collections.Generic;
using Belrelio.Diagrams;
using System.Windows.Controls;
using System.Windows;
using Belrelio.Drawing;

using Belrelio.Containers;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(Cylinder))]
    public class CylinderAdornersProvider : AdornersProvider<Cylinder>
    {
        public override void GetAdorners(Cylinder element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            #region RadiusY

            adorners.AddAdornerPoint(this, element,
                GetControlPoint, SetControlPoint, "Location,Size,Rotation,RadiusY");

            #endregion
        }

        public Vector2D GetControlPoint(Cylinder element)
        {
            // With a RadiusY of 10, the handle is at internal Y 20.
            return element.ToExternalCoords(new Vector2D(element.Size.X / 2, element.AbsoluteRadiusY * 2));
        }

        public void SetControlPoint(Cylinder element, Vector2D value) 
        {
            // This halves the handle's Y, which inverts the getter. Dragging to Y 30 gives a
            // RadiusY of 15.
            element.AbsoluteRadiusY = element.ToInternalCoords(value).Y / 2;
        }
    }
}
