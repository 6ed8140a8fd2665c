/*
 * Derives from SvgAndGSAPRenderer but swaps in the anime.js animation renderer. It writes the
 * anime.js library and then its extension into one inline script tag, both read from embedded
 * resources in that order.
 */
namespace Belrelio.Animations.Render
{
    public class SvgAndAnimeJSRenderer : SvgAndGSAPRenderer
    {
        IAnimationRenderer animationRenderer = new AnimeJSAnimationRenderer();

        protected override IAnimationRenderer AnimationRenderer
        {
            get
            {
                return this.animationRenderer;
            }
        }

        protected override void RenderScriptDependencies(
            Document document,
            HtmlRenderContext context,
            ScriptBuilder script)
        {
            script.OpenTag("script");

            script.AppendFromResource("Belrelio.Animations.Render.AnimeJS.anime.min.js");
            script.AppendFromResource("Belrelio.Animations.Render.AnimeJS.anime.ext.js");

            script.CloseTag("script");
        }
    }
}
