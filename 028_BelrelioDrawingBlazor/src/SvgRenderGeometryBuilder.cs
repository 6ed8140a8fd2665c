/*
 * Converts a DrawingGeometry into SVG path data by visiting it. BuildPathString creates a fresh
 * builder, lets the geometry call back into it, and returns the accumulated text. A group recurses
 * into its subgeometries. A path appends a move to its start point, each segment's text, and "z"
 * when closed. Null geometry yields an empty string.
 */
using System;
using System.Linq;
using System.Text;

namespace Belrelio.Drawing.Blazor
{
  public class SvgRenderGeometryBuilder : DrawingGeometryBuilderBase
  {
    public static string BuildPathString(DrawingGeometry geometry)
    {
      if (geometry != null)
      {
        // A new builder is needed per call because Result only ever accumulates.
        SvgRenderGeometryBuilder builder = new SvgRenderGeometryBuilder();
        geometry.Build(builder);
        return builder.Result.ToString();
      }
      return String.Empty;
    }

    StringBuilder Result = new StringBuilder();
    public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
    {
      foreach (var geometry in geometryGroup.SubGeometrys)
      {
        geometry.Build(this);
      }
    }

    public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
    {
      // Every path starts its own "M" subpath, so a group of two paths becomes two move-started
      // subpaths in one string.
      Result.Append(string.Format("M{0},{1}", Belrelio.Drawing.Svg.XmlWriterHelper.DoubleToString(pathGeometry.StartPoint.X), 
        Belrelio.Drawing.Svg.XmlWriterHelper.DoubleToString(pathGeometry.StartPoint.Y)));

      foreach (var segment in pathGeometry.Segments)
        Result.Append(Svg.SvgSegmentBuilder.BuildSegment(segment));

      if (pathGeometry.IsClosed)
        Result.Append("z");
    }
  }
}
