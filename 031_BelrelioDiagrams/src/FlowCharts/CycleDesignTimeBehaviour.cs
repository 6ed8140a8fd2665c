/*
 * Gives cycles their editing behaviour. The property sources are the cycle itself followed by each
 * part, and a part that has its own custom sources contributes those instead of itself. Copying of
 * individual children is refused. The adorners include a cross at the centre, the standard delete,
 * smart-tag, move, clone and link adorners, and one handle that sets both radius and start angle.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviour(typeof(Cycle))]
    public class CycleDesignTimeBehaviour : DesignTimeBehaviour<Cycle>
    {
        public override bool GetProvidesCustomPropertySources(Cycle element)
        {
            return true;
        }
        public override IEnumerable<object> GetCustomPropertySources(Cycle element)
        {
            // The cycle comes first, ahead of all of its parts.
            yield return element;
            foreach (var e in element.Elements)
            {
                var designTimeBehavour = Container.Resolve<IDesignTimeBehaviour>(e);
                // A part that has its own custom sources contributes those sources instead of
                // itself.
                if (designTimeBehavour.ProvidesCustomPropertySources)
                {
                    foreach (var ec in designTimeBehavour.GetCustomPropertySources())
                        yield return ec;
                }
                else
                    yield return e;
            }
        }

        public override bool CanChildBeCopied(Cycle element)
        {
            return false;
        }
    }


    [AdornersProvider(typeof(Cycle))]
    public class CycleAdornersProvider : AdornersProvider<Cycle>
    {
        public override void GetAdorners(Cycle element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            adorners.Add(PointAdorner.Create<Cycle>(Container, element,
                e => e.Center, true,
                PointAdornerStyle.Cross));

            adorners.Add(new DeleteAdorner(Container, element, true, null));

            adorners.Add(new SmartTagAdorner(Container, element, true, null));

            adorners.Add(new MoveCloneAdorner(Container, element, true, null));


            adorners.Add(new MoveAdorner(Container, element, true, null));

            adorners.Add(new LinkAdorner(Container, element));

            this.AddAdornerPoint(adorners, element,
                e => GetRadiusStartAngleControlPoint(e),
                (e, v) => SetRadiusStartAngleControlPoint(e, v),
                "Center,Radius,StartAngle");
        }

        public Vector2D GetRadiusStartAngleControlPoint(Cycle element)
        {
            // The handle sits on the circle at StartAngle.
            return element.Center + Vector2D.FromPolar(element.Radius, element.StartAngle);
        }

        public void SetRadiusStartAngleControlPoint(Cycle element, Vector2D value)
        {
            Vector2D v = value - element.Center;
            // The radius becomes the distance from the centre to the dragged point.
            element.Radius = v.Length;
            // A zero-length vector has no meaningful angle, so StartAngle is kept when the handle
            // is dropped on the centre.
            if (Math.Abs(v.Length) > 1e-9)
                element.StartAngle = v.Angle;
        }

    }
}
