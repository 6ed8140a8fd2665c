/*
 * Gives both the current and the original path geometry of a shape.
 */
namespace Belrelio.Drawing;

public interface IPathGeometry
{
    DrawingGeometry GetPathGeometry();
    DrawingGeometry GetOriginalPathGeometry();
}
