/*
 * Gives an ArrowCycle three draggable designer handles: one for the radius displacement, one for
 * the cap displacement and one for the clearance. Each handle is registered through
 * AddAdornerPoint with a getter that places it and a setter that turns a dragged position back
 * into a property value. Each registration also passes a comma-separated list of property names.
 * The cap and clearance handles take their geometry from the first child. If there are no
 * children, or the first child is not an ArrowCyclePart, their getters fall back to Center and
 * their setters do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Design;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Connections.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(ArrowCycle))]
    public class ArrowCycleAdornersProvider : AdornersProvider<ArrowCycle>
    {
        public override void GetAdorners(ArrowCycle element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, this.GetRadiusDisplacementControlPoint, this.SetRadiusDisplacementControlPoint,
                                 "Center,Radius,StartAngle,RadiusDisplacement,Clearance");
            this.AddAdornerPoint(adorners, element, this.GetCapDisplacementControlPoint,
                                 this.SetCapDisplacementControlPoint,
                                 "Center,Radius,StartAngle,RadiusDisplacement,CapDisplacement,Clearance");
            this.AddAdornerPoint(adorners, element, this.GetClearanceControlPoint, this.SetClearanceControlPoint,
                                 "Center,Radius,StartAngle,RadiusDisplacement,CapDisplacement,Clearance");
        }
        public Vector2D GetRadiusDisplacementControlPoint(ArrowCycle element)
        {
            // The handle sits on the StartAngle ray at Radius*(1 - ActualRadiusDisplacement) from
            // the center; for example, Radius 100 and displacement 0.2 place it 80 units out.
            return element.Center +
                   Vector2D.FromPolar(element.Radius*(1.0 - element.ActualRadiusDisplacement), element.StartAngle);
        }
        public void SetRadiusDisplacementControlPoint(ArrowCycle element, Vector2D value)
        {
            if(Math.Abs(element.Radius)<1.0E-09)
            {
                return;
            }
            // The distance is capped at Radius so the resulting displacement never drops below
            // zero. With Radius 100, a drag to 70 from the center gives 0.3, and any drag beyond
            // 100 gives 0.
            double displacement = Math.Min(element.Radius, (element.Center - value).Length);
            element.ActualRadiusDisplacement = 1.0 - displacement/element.Radius;
        }
        public Vector2D GetCapDisplacementControlPoint(ArrowCycle element)
        {
            if(element.Elements.Count==0)
            {
                return element.Center;
            }
            ArrowCyclePart firstPart = element.Elements[0] as ArrowCyclePart;
            if (firstPart == null)
            {
                return element.Center;
            }
            return firstPart.CapDisplacementPoint;
        }
        public void SetCapDisplacementControlPoint(ArrowCycle element, Vector2D value)
        {
            if (element.Elements.Count == 0)
            {
                return;
            }
            ArrowCyclePart firstPart = element.Elements[0] as ArrowCyclePart;
            if (firstPart == null)
            {
                return;
            }
            Vector2D p1 = firstPart.CapCenterPoint;
            Vector2D p2 = value;
            Vector2D center = element.Center;
            // The angle is measured at the cycle center between the first part's cap center and
            // the dragged point.
            double angle = GeometryUtilities.GetAngleBy3Points(p1, center, p2);
            // The angle is stored as a fraction of the part's own DeltaAngle; an angle of 0.1 with
            // DeltaAngle 0.5 gives 0.2.
            element.RelativeCapDisplacement = angle/firstPart.DeltaAngle;
        }
        public Vector2D GetClearanceControlPoint(ArrowCycle element)
        {
            if (element.Elements.Count == 0)
            {
                return element.Center;
            }
            ArrowCyclePart firstPart = element.Elements[0] as ArrowCyclePart;
            if (firstPart == null)
            {
                return element.Center;
            }
            return firstPart.CapCenterPoint;
        }
        public void SetClearanceControlPoint(ArrowCycle element, Vector2D value)
        {
            if (element.Elements.Count == 0)
            {
                return;
            }
            ArrowCyclePart firstPart = element.Elements[0] as ArrowCyclePart;
            if (firstPart == null)
            {
                return;
            }
            // This is the angular slot per element; for example, a Count of 4 gives π/2.
            double deltaAngle = Math.PI*2.0 / element.Count;
            Vector2D p1 = value;
            // The reference point lies on the circle half a slot past the first part's Angle.
            Vector2D p2 = element.Center+Vector2D.FromPolar(element.Radius,firstPart.Angle+deltaAngle/2.0);
            Vector2D center = element.Center;
            double angle = GeometryUtilities.GetAngleBy3Points(p1, center, p2);
            // The clearance is the angle between the dragged point and that mid-slot point, as a
            // fraction of the slot. With Count 4, an angle of π/8 gives 0.25.
            element.RelativeClearance = angle / deltaAngle;
        }
    }
}
