/*
 * Adds two drag handles to a fat arrow shape, on top of the base provider's handles. One handle
 * moves the arrow's absolute control point. The other sets the arrow cap size as a ratio of that
 * control point's Y. Each getter maps the shape's internal coordinates to external ones with
 * ToExternalCoords, and each setter maps back with ToInternalCoords. Both handles list the same
 * trigger properties.
 */
using System;
using System.Collections.Generic;
using Belrelio.Diagrams;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using Brush = System.Windows.Media.Brush;
using FrameworkElement = System.Windows.FrameworkElement;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeFat))]
    public class ArrowShapeFatAdornersProvider : AdornersProvider<ArrowShapeFat>
    {
        public override void GetAdorners(ArrowShapeFat element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            #region Control Point

            adorners.AddAdornerPoint(this, element,
                GetControlPoint, SetControlPoint, "Location,Size,Rotation,ArrowCapSize,ControlPoint");

            #endregion

            #region Arrow Cap Control Point

            adorners.AddAdornerPoint(this, element,
                GetArrowCapControlPoint, SetArrowCapControlPoint, "Location,Size,Rotation,ArrowCapSize,ControlPoint");

            #endregion
        }

        #region Arrow Cap Control Point

        public Vector2D GetArrowCapControlPoint(ArrowShapeFat element)
        {
            // The cap handle shares the control point's X and sits at its Y scaled by the ratio.
            // For example, a control Y of 10 and a ratio of 0.5 put the handle at internal Y 5.
            return element.ToExternalCoords(new Vector2D(element.AbsoluteControlPoint.X,
                element.AbsoluteControlPoint.Y * element.RelativeArrowCapSize));
        }

        public void SetArrowCapControlPoint(ArrowShapeFat element, Vector2D value)
        {
            // When the control point's Y is near zero the ratio cannot be found by dividing, so
            // the drag is ignored.
            if (Math.Abs(element.AbsoluteControlPoint.Y) < 1E-9)
            {
                return;
            }
            // This is the inverse of the getter. Dragging to internal Y 25 with a control Y of 10
            // stores a ratio of 2.5.
            element.RelativeArrowCapSize = 
                element.ToInternalCoords(value).Y / element.AbsoluteControlPoint.Y;
        }

        #endregion

        #region Control Point

        public Vector2D GetControlPoint(ArrowShapeFat element)
        {
            return element.ToExternalCoords(element.AbsoluteControlPoint);
        }

        public void SetControlPoint(ArrowShapeFat element, Vector2D value)
        {
            element.AbsoluteControlPoint = element.ToInternalCoords(value);
        }

        #endregion
    }
}
