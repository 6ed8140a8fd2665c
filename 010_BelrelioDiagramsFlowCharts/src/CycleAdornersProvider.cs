/*
 * Builds the designer handles for a Cycle: a point handle on Center, delete, smart-tag, move/clone
 * and link adorners, and one handle that sets Radius and StartAngle together.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Connections.Design;
using Belrelio.Drawing.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(Cycle))]
    public class CycleAdornersProvider : AdornersProvider<Cycle>
    {
        public override void GetAdorners(Cycle element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(PointAdorner.Create(this.Container, element,e =>e.Center ));
            adorners.Add(new DeleteAdorner(this.Container, element));
            adorners.Add(new SmartTagAdorner(this.Container, element));
            adorners.Add(new MoveCloneAdorner(this.Container, element));
            adorners.Add(new LinkAdorner(this.Container, element));
            this.AddAdornerPoint(adorners, element, this.GetRadiusStartAngleControlPoint, this.SetRadiusStartAngleControlPoint,
                                 "Center,Radius,StartAngle");
        }
        public Vector2D GetRadiusStartAngleControlPoint(Cycle element)
        {
            // The combined handle sits on the circle at StartAngle.
            return element.Center+Vector2D.FromPolar(element.Radius,element.StartAngle);
        }
        public void SetRadiusStartAngleControlPoint(Cycle element, Vector2D value)
        {
            Vector2D diff = value - element.Center;
            element.Radius = diff.Length;
            // At the center the direction is undefined, so StartAngle is kept while Radius becomes
            // nearly zero.
            if(Math.Abs(diff.Length)>1E-09)
            {
                element.StartAngle = diff.Angle;
            }
        }
    }
}
