/*
 * Gives an ArrowShapeFat two linked handles. One moves AbsoluteControlPoint freely. The other
 * stays in the same column and sets RelativeArrowCapSize as a fraction of that point's Y.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeFat))]
    public class ArrowShapeFatAdornersProvider : AdornersProvider<ArrowShapeFat>
    {
        public override void GetAdorners(ArrowShapeFat element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,ArrowCapSize,ControlPoint");
            this.AddAdornerPoint(adorners, element, GetArrowCapControlPoint, SetArrowCapControlPoint, "Location,Size,Rotation,ArrowCapSize,ControlPoint");
        }

        public Vector2D GetArrowCapControlPoint(ArrowShapeFat element)
        {
            // The cap handle shares the control point's X and sits at a fraction of its Y. For
            // example, control point (150,40) with size 0.5 puts it at (150,20).
            return element.ToExternalCoords(new Vector2D(element.AbsoluteControlPoint.X, element.AbsoluteControlPoint.Y * element.RelativeArrowCapSize));
        }
        public void SetArrowCapControlPoint(ArrowShapeFat element, Vector2D value)
        {
            // A control point with Y near zero leaves no height to take a fraction of, so the drag
            // is dropped.
            if (Math.Abs(element.AbsoluteControlPoint.Y) < 1e-9)
                return;
            // The dragged X is ignored. For example, internal Y 10 over a control Y of 40 stores
            // 0.25.
            element.RelativeArrowCapSize = element.ToInternalCoords(value).Y / element.AbsoluteControlPoint.Y;
        }

        public Vector2D GetControlPoint(ArrowShapeFat element)
        {
            return element.ToExternalCoords(element.AbsoluteControlPoint);
        }
        public void SetControlPoint(ArrowShapeFat element, Vector2D value)
        {
            element.AbsoluteControlPoint = element.ToInternalCoords(value);
        }
    }
}
