/*
 * Double-dispatch contract over the five easing kinds, each visit taking an argument of type A and
 * returning T; GSAPEasingRenderer implements it to map easings to ease names.
 */
namespace Belrelio.Animations
{
    public interface IEasingVisitor<T, A>
    {
        T Visit(LinearEasing linearEasing, A arg);

        T Visit(DiscreteEasing discreteEasing, A arg);

        T Visit(EasyInQuadEasing easyInQuadEasing, A arg);

        T Visit(EasyOutQuadEasing easyOutQuadEasing, A arg);

        T Visit(EasyInOutQuadEasing easyInOutQuadEasing, A arg);
    }
}
