/*
 * Visitor with one Visit overload for each of ten visual kinds, from shapes, text and images to
 * group, transform and opacity-layer visuals.
 */
namespace Belrelio.Drawing;

public interface IVisualVisitor
{
    void Visit(EllipseVisual visual);
    void Visit(RectangleVisual visual);
    void Visit(LineVisual visual);
    void Visit(TextBlockVisual visual);
    void Visit(TextVisual visual);
    void Visit(ImageVisual visual);
    void Visit(GeometryVisual visual);
    void Visit(GroupVisual visual);
    void Visit(TransformVisual visual);
    void Visit(OpacityLayerVisual visual);
}
