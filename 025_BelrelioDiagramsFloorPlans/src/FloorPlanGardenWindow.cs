/*
 * Draws a garden window as one comb-shaped polygon: a frame projecting out from the wall's edge,
 * with a top bar and four legs of equal thickness separated by three equal gaps. It is painted
 * over a white border drawn along the hitch perimeter.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FloorPlans
{
    /// <summary>
    /// A garen windows for the floor plan opening
    /// </summary>
    [StoredClass("FloorPlans.GardenWindow")]
    public class FloorPlanGardenWindow : FloorPlanHitch
    {
        /// <summary>
        /// Gets the thickness of the windows.
        /// </summary>
        protected double WindowThickness
        {
            get
            {
                // The cap of 10 holds for wide openings. Below a width of 40, a quarter of the
                // width keeps the four legs within the opening, so the gap never goes negative.
                return Math.Min(AbsoluteWidth / 4, 10);
            }
        }

        /// <summary>
        /// Gets the depth of the window frame.
        /// </summary>
        protected double Callout
        {
            get
            {
                // The frame projects three times the wall height, measured from the edge at Height
                // / 2.
                return Height * 3;
            }
        }

        /// <summary>
        /// Draws the object's content.
        /// </summary>
        /// <param name="context">Context in which to draw the object.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // Draw hitch border
            DrawWhitePolygon(context, GetPerimeterPoints(), new Pen(FillPattern.White, StrokeWidth, LinePattern.Solid));

            // Draw hitch content
            var y = Height / 2;
            // Traces the outer rectangle, then walks back along the base, cutting three notches
            // between the four legs.
            List<Vector2D> points = new List<Vector2D>();
            var windowWidth = WindowThickness;
            // The width left after four legs, shared by three gaps. Example: width 100 gives
            // thickness 10 and gap (100 - 40) / 3 = 20.
            var gap = (AbsoluteWidth - 4 * windowWidth) / 3;
            var path = Callout;
            var left = -AbsoluteWidth / 2;
            var right = AbsoluteWidth / 2;
            points.Add(GetPoint(left, y));
            points.Add(GetPoint(left, y - path));
            points.Add(GetPoint(right, y - path));
            points.Add(GetPoint(right, y));
            points.Add(GetPoint(right - windowWidth, y));
            // Notches stop one thickness short of the far edge, leaving a top bar as thick as the
            // legs.
            points.Add(GetPoint(right - windowWidth, y - path + windowWidth));
            points.Add(GetPoint(right - windowWidth- gap, y - path + windowWidth));
            points.Add(GetPoint(right - windowWidth - gap, y));
            points.Add(GetPoint(right - windowWidth- gap - windowWidth, y));
            points.Add(GetPoint(right - windowWidth - gap - windowWidth, y - path + windowWidth));
            // The middle notch spans between the two inner legs, and by construction its width is
            // also one gap.
            points.Add(GetPoint(left + windowWidth + gap + windowWidth, y - path + windowWidth));
            points.Add(GetPoint(left + windowWidth+ gap + windowWidth, y));
            points.Add(GetPoint(left + windowWidth+ gap, y));
            points.Add(GetPoint(left + windowWidth+ gap, y - path + windowWidth));
            points.Add(GetPoint(left + windowWidth, y - path + windowWidth));
            points.Add(GetPoint(left + windowWidth, y));
            DrawWhitePolygon(context, points);
        }
    }
}
