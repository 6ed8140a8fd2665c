/*
 * Body for SVG-based pages. Each scene becomes a hidden div carrying the scene's ID and holding
 * the scene's SVG, with an optional watermark link. The performance counter element follows all
 * the scenes. The CSS places every scene div absolutely at the top-left corner, so the scenes
 * overlap. AutoScale switches both the div and the SVG to 100% sizing.
 */
using System.Linq;

namespace Belrelio.Animations.Render
{
	public abstract class SvgHtmlRendererBase : HtmlRendererBase
	{
		protected override void RenderBody(Document document, HtmlRenderContext context, ScriptBuilder script)
		{
			RenderSvg(document, context, script);
			RenderPerformanceText(script);
		}

		public bool AutoScale { get; set; }

		protected override ISceneRenderer SceneRenderer => SvgRenderer;

		protected SvgSceneRenderer SvgRenderer { get; private set; } = new SvgSceneRenderer();

		protected override void RenderCss(Document document, HtmlRenderContext context, ScriptBuilder script)
		{
			script.OpenTag("style");
			script.IncreaseIndent();
			script += ".scene { position: absolute;  left: 0px; top: 0px; }";
			script.DecreaseIndent();
			script.CloseTag("style");
		}

		protected void RenderSvg(Document document, HtmlRenderContext context, ScriptBuilder script)
		{
			foreach (var scene in document.Scenes)
			{
				script.StartTag("div");
				// This is the same generator ID the script passes to new Belrelio.Scene, so the
				// runtime can find this div.
				script.WriteStringAttribute("id", context.IDGenerator.GetId(scene));
				script.WriteStringAttribute("style", "visibility : hidden" + (AutoScale ? "; width: 100%; height: 100%" : ""));
				script.WriteStringAttribute("class", "scene");
				script.EndTag(false);
				script.IncreaseIndent();
				// The viewBox uses each scene's own width and height, and renderForAnimation is
				// on, so events, transform data and animated gradients are written.
				SvgRenderer.Render(scene, new ScriptContext(context, script, context.IDGenerator), new Vector2D(scene.Width, scene.Height), true, AutoScale);
				script.DecreaseIndent();
				if (InsertWatermark)
				{
					script.StartTag("div");
					script.WriteStringAttribute("style", "position: relative; vertical-align: bottom; text-align:right");
					script.EndTag(false);
					script.IncreaseIndent();
					script.StartTag("a");
					script.WriteStringAttribute("href", Watermark.Link);
					script.WriteStringAttribute("style", "background: rgba(0, 0, 0, 0.5); border-radius: 5px; padding:5px; color: yellow;");
					script.EndTag(false);
					script.IncreaseIndent();
					script.Append(Watermark.Text);
					script.DecreaseIndent();
					script.CloseTag("a");
					script.DecreaseIndent();
					script.CloseTag("div");
				}
				script.CloseTag("div");
			}
		}
	}
}
