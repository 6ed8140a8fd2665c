/*
 * Maps each easing type to its anime.js easing name through the visitor pattern. GetEasingString
 * dispatches via the shared, stateless Instance, so callers need no object of their own. Each
 * Visit ignores its argument, so null is passed.
 */
namespace Belrelio.Animations.Render
{
    public class AnimeJSEasingRenderer : IEasingVisitor<string, object>
    {
        public static readonly AnimeJSEasingRenderer Instance = new AnimeJSEasingRenderer();

        public static string GetEasingString(Easing easing)
        {
            return easing.Accept(Instance, null);
        }

        public string Visit(LinearEasing linearEasing, object arg)
        {
            return "linear";
        }

        public string Visit(DiscreteEasing discreteEasing, object arg)
        {
            // Matches the easing name RenderTweens writes for WaitAndSet entries.
            return "discrete";
        }

        public string Visit(EasyInQuadEasing easyInQuadEasing, object arg)
        {
            return "easeInQuad";
        }

        public string Visit(EasyOutQuadEasing easyOutQuadEasing, object arg)
        {
            return "easeOutQuad";
        }

        public string Visit(EasyInOutQuadEasing easyInOutQuadEasing, object arg)
        {
            return "easeInOutQuad";
        }
    }
}
