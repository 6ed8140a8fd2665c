/*
 * Template for a complete HTML page. Render first prepares the fill managers. It then writes the
 * doctype and a head with the title, script dependencies, an optional inline script and CSS,
 * followed by a body whose onload calls init(). Subclasses supply each part through the abstract
 * and virtual hooks. The protected helpers for the canvas, timelines, performance counter and
 * event handlers are there for subclasses to call from those hooks.
 */
using System;
using System.Net;

namespace Belrelio.Animations.Render
{
	public abstract class HtmlRendererBase
	{

		public void Render(Document document, string name, HtmlRenderContext context, ScriptBuilder script)
		{
			// Must run before any script or body output. Scene rendering and tween rendering later
			// read the animated-fill data these managers collect.
			PrepareFillManagers(context, document);

			script.AppendLine("<!DOCTYPE html>");
			script.OpenTag("html");
			script.IncreaseIndent();
			script.OpenTag("head");
			script.IncreaseIndent();

			script.AppendLine($"<meta name=\"authoring-tool\" content=\"Belrelio\">");
			// The name is HTML-encoded, so markup characters in it show up as text in the title.
			script.AppendLine($"<title>{WebUtility.HtmlEncode(name)}</title>");

			RenderScriptDependencies(document, context, script);

			if (ShouldRenderScript)
			{
				script.OpenTag("script");
				RenderScript(document, context, script);
				script.CloseTag("script");
			}

			RenderCss(document, context, script);

			script.DecreaseIndent();
			script.CloseTag("head");
			script.StartTag("body");
			// The inline script must define a global init function, which the page calls once
			// loading finishes.
			script.WriteStringAttribute("onload", "init();");
			script.EndTag(false);
			script.IncreaseIndent();
			RenderBody(document, context, script);
			script.DecreaseIndent();
			script.CloseTag("body");
			script.DecreaseIndent();
			script.CloseTag("html");
		}

		protected virtual void RenderCss(Document document, HtmlRenderContext context, ScriptBuilder script)
		{
		}

		protected HtmlRendererBase()
		{
		}

		void PrepareFillManagers(HtmlRenderContext context, Document document)
		{
			foreach (var scene in document.Scenes)
			{
				var fillManager = context.GetFillManager(scene, "Fill");
				var strokeManager = context.GetFillManager(scene, "Stroke");
				fillManager.CollectAnimatedFills(scene);
				strokeManager.CollectAnimatedFills(scene);
			}
		}

		public bool PerformanceCounter { get; set; }

		public bool InsertWatermark { get; set; }

		protected virtual bool ShouldRenderScript { get => true; }

		protected abstract void RenderScriptDependencies(Document document, HtmlRenderContext context, ScriptBuilder script);
		protected abstract void RenderBody(Document document, HtmlRenderContext context, ScriptBuilder script);
		protected abstract void RenderScript(Document document, HtmlRenderContext context, ScriptBuilder script);
		protected abstract ISceneRenderer SceneRenderer { get; }

		protected abstract IAnimationRenderer AnimationRenderer { get; }

		protected void RenderCanvas(Document document, HtmlRenderContext context, ScriptBuilder script)
		{
			script.StartTag("canvas");
			script.WriteStringAttribute("id", "canvas");
			// The canvas takes its size from the first scene only; with no scenes, this indexing
			// throws.
			script.WriteDoubleAttribute("width", document.Scenes[0].Width);
			script.WriteDoubleAttribute("height", document.Scenes[0].Height);
			script.EndTag(false);
			script.CloseTag("canvas");
		}

		protected void RenderTimelines(Scene scene, ScriptContext scriptContext)
		{
			foreach (var timeline in scene.Timelines)
			{
				// Each timeline is passed the scene renderer and the subclass's update snippet,
				// which is empty by default.
				AnimationRenderer.RenderTimeline(scriptContext, timeline, SceneRenderer, GetAnimationUpdateScript());
			}
		}

		protected virtual string GetAnimationUpdateScript() => "";

		/// <summary>
		/// Defines updateFpsCounter, which works out the frame rate from the time since its
		/// previous call. For example, 16.7 ms gives Math.round(1000 / 16.7) = 60. It writes into
		/// the perfCounter element, so RenderPerformanceText must also be used.
		/// </summary>
		protected void RenderPerformanceScript(ScriptBuilder script)
		{
			if (PerformanceCounter)
			{
				script += "var perf_time = 0;";
				script += "updateFpsCounter = function ()";
				script += "{";
				script++;
				script += "var time = performance.now();";
				script += "var fps = Math.round(1000 / (time - perf_time));";
				script += "document.getElementById('perfCounter').textContent = fps + ' fps' ";
				script += "perf_time = performance.now();";
				script--;
				script += "}";
			}
		}

		protected void RenderPerformanceText(ScriptBuilder script)
		{
			if (PerformanceCounter)
			{
				script += "<div id = \"perfCounter\"></div>";
			}
		}

		protected void RenderEventHandlers(Document document, ScriptContext context)
		{
			// One events visitor, holding an HtmlActionVisitor bound to the same script context
			// and animation renderer, walks every scene.
			var eventsVisitor = new EventsVisitor(context, new HtmlActionVisitor(context, AnimationRenderer));
			foreach (var scene in document.Scenes)
			{
				scene.Accept(eventsVisitor, null);
			}
		}
	}
}
