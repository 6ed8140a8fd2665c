/*
 * Geometry services beyond hit testing: turning text into outline geometry or per-character
 * regions, combining two geometries by union, intersection or subtraction, extracting an image's
 * alpha channel as bytes, and measuring a path's length or finding the point at a given distance
 * along it.
 */
namespace Belrelio.Drawing;

public interface IDrawingProcessor : IHitTestContext, ITextMeasure
{
    DrawingGeometry GetTextGeometry(string text, Vector2D position, TextAlign textAlign
        , Font font, TextFormat textFormat = default);
    DrawingGeometry GetTextGeometry(string text, Rectangle2D bounds, VAlign vAlign
        , TextAlign textAlign, Font font, TextFormat format = default);
    CharRegion[] GetRuns(string text, Rectangle2D bounds, VAlign vAlign
        , TextAlign textAlign, Font font, TextFormat format = default);
    DrawingGeometry Union(DrawingGeometry a, DrawingGeometry b);
    DrawingGeometry Intersect(DrawingGeometry a, DrawingGeometry b);
    DrawingGeometry Substract(DrawingGeometry a, DrawingGeometry b);
    byte[] ExtractAlphaChannel(ImageData image);
    double GetPathLenght(DrawingGeometry g);
    PathPointAtLenght GetPathPointAtLenght(DrawingGeometry g, double lenght);
}
