using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Implementation of AdornersProvider for Cycle.
    /// </summary>
    [Drawing.AdornersProvider(typeof(Cycle))]
    public class CycleAdornersProvider : AdornersProvider<Cycle>
    {
        public override void GetAdorners(Cycle element, IList<Drawing.Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The center handle moves the whole cycle.
            adorners.Add(PointAdorner.Create(Container, element, e => e.Center));
            // A single handle sets both radius and start angle; the listed properties are the ones
            // it changes.
            this.AddAdornerPoint(adorners, element, GetRadiusStartAngleControlPoint,
                SetRadiusStartAngleControlPoint, "Center,Radius,StartAngle");
        }

        /// <summary>
        /// Gets the radius start angle control point.
        /// </summary>
        public Vector2D GetRadiusStartAngleControlPoint(Cycle element)
        {
            // The handle lies on the circle at the start angle, radius units from the center.
            return element.Center + Vector2D.FromPolar(element.Radius, element.StartAngle);
        }

        /// <summary>
        /// Sets the size of the radius start angle.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetRadiusStartAngleControlPoint(Cycle element, Vector2D value)
        {
            Vector2D dop = value - element.Center;

            element.Radius = dop.Length;
            // At zero length the direction is undefined, so the start angle keeps its last value
            // and only the radius drops to 0.
            if (Math.Abs(dop.Length) > 1E-09)
                element.StartAngle = dop.Angle;
        }
    }
}
