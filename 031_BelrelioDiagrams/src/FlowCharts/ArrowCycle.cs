using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(ArrowCycle))]
    public class ArrowCycleAdornersProvider : AdornersProvider<ArrowCycle>
    {
        public override void GetAdorners(ArrowCycle element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element,
                e => GetRadiusDisplacementControlPoint(e),
                (e, v) => SetRadiusDisplacementControlPoint(e, v),
                "Center,Radius,StartAngle,Clearance");

            this.AddAdornerPoint(adorners, element,
                e => GetCapDisplacementControlPoint(e),
                (e, v) => SetCapDisplacementControlPoint(e, v),
                "Center,Radius,StartAngle,RadiusDisplacement,CapDisplacement,Clearance");

            this.AddAdornerPoint(adorners, element,
                e => GetClearanceControlPoint(e),
                (e, v) => SetClearanceControlPoint(e, v),
                "Center,Radius,StartAngle,RadiusDisplacement,CapDisplacement,Clearance");
        }

        public Vector2D GetRadiusDisplacementControlPoint(ArrowCycle element)
        {
            return element.Center + Vector2D.FromPolar(element.Radius * (1 - element.ActualRadiusDisplacement),
                                                        element.StartAngle);
        }

        public void SetRadiusDisplacementControlPoint(ArrowCycle element, Vector2D value)
        {
            // A zero radius would divide by zero below.
            if (Math.Abs(element.Radius) < 1e-9)
                return;
            // The inner radius cannot exceed the outer one, so the displacement stays at or above
            // 0.
            double newRadius = Math.Min(element.Radius, (element.Center - value).Length);
            // Stored as a fraction of the radius, e.g. radius 100 and handle at 60 give 0.4.
            element.ActualRadiusDisplacement = 1 - newRadius / element.Radius;
        }

        public Vector2D GetCapDisplacementControlPoint(ArrowCycle element)
        {
            // The cap and clearance handles follow the first part; with none, or a part of another
            // type, they sit at the center.
            if (element.Elements.Count == 0)
                return element.Center;
            ArrowCyclePart part = element.Elements[0] as ArrowCyclePart;
            if (part == null)
                return element.Center;
            return part.CapDisplacementPoint;
        }

        public void SetCapDisplacementControlPoint(ArrowCycle element, Vector2D value)
        {
            if (element.Elements.Count == 0)
                return;
            ArrowCyclePart part = element.Elements[0] as ArrowCyclePart;
            if (part == null)
                return;
            Vector2D p0 = part.CapCenterPoint;
            Vector2D p1 = value;
            Vector2D p2 = element.Center;
            double angle = GeometryUtilities.GetAngleBy3Points(p0, p2, p1);
            // Stored as a fraction of the part's angle span.
            element.RelativeCapDisplacement = angle / part.DeltaAngle;
        }

        public Vector2D GetClearanceControlPoint(ArrowCycle element)
        {
            if (element.Elements.Count == 0)
                return element.Center;
            ArrowCyclePart part = element.Elements[0] as ArrowCyclePart;
            if (part == null)
                return element.Center;
            return part.CapCenterPoint;
        }

        public void SetClearanceControlPoint(ArrowCycle element, Vector2D value)
        {
            if (element.Elements.Count == 0)
                return;
            ArrowCyclePart part = element.Elements[0] as ArrowCyclePart;
            if (part == null)
                return;
            // Each of Count parts spans an equal slice, e.g. 4 parts give 90 degrees.
            var angle2 = 2 * Math.PI / element.Count;
            Vector2D p0 = value;
            Vector2D p1 = element.Center + Vector2D.FromPolar(element.Radius, part.Angle + angle2 / 2);
            Vector2D p2 = element.Center;
            double angle = GeometryUtilities.GetAngleBy3Points(p0, p2, p1);
            // Stored as a fraction of a slice, measured from the slice midpoint.
            element.RelativeClearance= angle / angle2;
        }
    }

    [SmartTagsProvider(typeof(ArrowCycle))]
    public class ArrowCycleSmartTagsProvider : SmartTagsProvider<ArrowCycle>
    {
        public override void GetSmartTags(ArrowCycle element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem(Localize("AddElement", "Add element"),
                        "\uE109",
                        () =>
                        {
                            (element as ArrowCycle).Elements.Add(new ArrowCyclePart
                            {
                                StyleName = "Node"
                            });
                        }));
            base.GetSmartTags(element, items);
        }
    }

    [DesignTimeBehaviour(typeof(ArrowCyclePart))]
    public class ArrowCyclePartDesignTimeBehaviour : DesignTimeBehaviour<ArrowCyclePart>
    {
        public override bool CanBeChildOf(ArrowCyclePart element, object parentElement)
        {
            // Cycle parts may only be placed inside an ArrowCycle.
            return parentElement is ArrowCycle;
        }
    }
}
