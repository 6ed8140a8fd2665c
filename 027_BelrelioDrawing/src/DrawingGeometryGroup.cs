/*
 * Composite geometry that holds child geometries and one fill rule, even-odd unless stated.
 * Building it hands the whole group to the builder's group method in a single call.
 */
using Belrelio;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class DrawingGeometryGroup : DrawingGeometry
    {
        public DrawingGeometryGroup(DrawingFillRule fillRule = DrawingFillRule.EvenOdd)
        {
            // Starts as an empty list so Add works straight after construction.
            SubGeometrys = new List<DrawingGeometry>();
            FillRule = fillRule;
        }

        public List<DrawingGeometry> SubGeometrys { get; set; }
        public DrawingFillRule FillRule { get; set; }

        public void Add(DrawingGeometry geometry)
        {
            SubGeometrys.Add(geometry);
        }

        public override void Build(DrawingGeometryBuilder builder)
        {
            builder.BuildGeomtryGroup(this);
        }
    }
}
