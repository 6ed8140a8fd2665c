/*
 * Serialises drawing geometry into an SVG path data string by acting as a geometry builder:
 * BuildPathString creates a new builder, lets the geometry call back into it and returns the text
 * it has gathered. Groups recurse into their sub-geometries, all appending to the same buffer.
 * Each path contributes an absolute moveto, its segments, and a z when it is closed.
 */
using System;
using System.Linq;
using System.Text;
using Belrelio.Drawing;
using Belrelio.Drawing.Svg;

namespace Belrelio.Animations.Render
{
    public class SvgRenderGeometryBuilder : DrawingGeometryBuilderBase
    {
        public static string BuildPathString(DrawingGeometry geometry)
        {
            if (geometry != null)
            {
                SvgRenderGeometryBuilder builder = new SvgRenderGeometryBuilder();
                geometry.Build(builder);
                return builder.Result.ToString();
            }

            // A null geometry yields an empty string, so callers still write a d attribute instead
            // of failing.
            return String.Empty;
        }

        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            foreach (var subGeometry in geometryGroup.SubGeometrys)
            {
                subGeometry.Build(this);
            }
        }

        /// <summary>
        /// The buffer belongs to one builder instance, which is why BuildPathString creates a new
        /// builder on every call.
        /// </summary>
        StringBuilder Result = new StringBuilder();



        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            Result.Append(String.Format("M{0},{1}", pathGeometry.StartPoint.X.DoubleToString(), pathGeometry.StartPoint.Y.DoubleToString()));

            foreach (var segment in pathGeometry.Segments)
            {
                Result.Append(Belrelio.Drawing.Svg.SvgSegmentBuilder.BuildSegment(segment));
            }

            if (pathGeometry.IsClosed) Result.Append("z");
        }
    }
}
