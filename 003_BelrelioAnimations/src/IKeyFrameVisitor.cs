/*
 * Visitor over the two key frame kinds, double values and fills.
 */
namespace Belrelio.Animations
{
    public interface IKeyFrameVisitor
    {
        void Visit(DoubleKeyFrame keyFrame);

        void Visit(FillKeyFrame fillKeyFrame);
    }
}
