/*
 * Typed visitor over the fourteen element kinds, each Visit receiving an argument of type A and
 * returning R. SvgShapeVisitor implements it with object for both, returns null from every Visit
 * and writes markup as a side effect.
 */
namespace Belrelio.Animations
{
    public interface IElementVisitor<R, A>
    {
        R Visit(BlockText blockText, A arg);

        R Visit(Layer layer, A arg);

        R Visit(Line line, A arg);

        R Visit(PathShape pathShape, A arg);

        R Visit(SmartShapeBase smartShapeBase, A arg);

        R Visit(Picture picture, A arg);

        R Visit(Rectangle rectangle, A arg);

        R Visit(Scene scene, A arg);

        R Visit(Ellipse ellipse, A arg);

        R Visit(Group group, A arg);

        R Visit(ClipGroup clipGroup, A arg);

        R Visit(SymbolInstance symbolInstance, A arg);

        R Visit(SpriteGroup spriteGroup, A arg);

        R Visit(GridRepeater gridRepeater, A arg);
    }
}
