/*
 * Renders the page as SVG scenes driven by GSAP's TweenMax. The inline script embeds the
 * belrelio.js resource and writes the event handlers. It then creates the animation object and the
 * update function, defines one build__<sceneId> function per scene, and ends with an init
 * function. init stores every built scene in animation.<sceneId> and shows the first one. Each
 * build function creates a Belrelio.Scene and renders its timelines. Its onload restarts the
 * AutoStart timelines and its onunload pauses all of them, and both also call any matching load or
 * unload event handler.
 */
namespace Belrelio.Animations.Render
{
	public class SvgAndGSAPRenderer : SvgHtmlRendererBase
	{
		protected override IAnimationRenderer AnimationRenderer => animationRenderer;

		IAnimationRenderer animationRenderer = new GSAPAnimationRenderer();

		protected override void RenderScriptDependencies(Document document, HtmlRenderContext context, ScriptBuilder script)
		{
			script.AppendLine("<script src=\"https://cdnjs.cloudflare.com/ajax/libs/gsap/latest/TweenMax.min.js\"></script>");
		}

		void RenderBuildScenesScripts(Document document, HtmlRenderContext context, ScriptBuilder script, ScriptContext scriptContext)
		{
			foreach (var scene in document.Scenes)
			{
				var sceneId = context.IDGenerator.GetId(scene);
				var fName = "build__" + sceneId;
				script += "function " + fName + "() {";
				script++;

				// The timeline and tween code rendered next addresses elements through this scene
				// variable, for example scene.svg('id').
				script += $"scene = new Belrelio.Scene('{sceneId}');";

				RenderTimelines(scene, scriptContext);

				script += "scene.onload = function() {";
				script++;
				//play all timelines that are marked as autostart:
				foreach (var timeline in scene.Timelines)
				{
					if (timeline.AutoStart)
					{
						var timelineId = context.IDGenerator.GetId(timeline);
						// The timeline ID comes from the same generator, so it is the cached ID
						// under which RenderTimelines wrote this timeline.
						script += $"animation.{sceneId}.{timelineId}.restart();";
					}

				}

				RenderUtilities.WriteEventCall(scene, "load", scriptContext);
				script--;
				script += "}";

				script += "scene.onunload = function() {";
				script++;
				foreach (var timeline in scene.Timelines)
				{
					var timelineId = context.IDGenerator.GetId(timeline);
					script += $"animation.{sceneId}.{timelineId}.pause();";
				}

				RenderUtilities.WriteEventCall(scene, "unload", scriptContext);

				script--;
				script += "}";

				script += "return scene;";
				script--;
				script += "}";
			}
		}

		protected override void RenderScript(Document document, HtmlRenderContext context, ScriptBuilder script)
		{
			var scriptContext = new ScriptContext(context, script, context.IDGenerator);
			script.AppendFromResource("Belrelio.Animations.Render.Svg.belrelio.js");

			RenderEventHandlers(document, scriptContext);

			script += "var animation = new Belrelio.Animation();";

			RenderPerformanceScript(script);
			string firstSceneId = null;

			// update advances the animation and, when PerformanceCounter is on, also calls the
			// updateFpsCounter defined just above.
			script += "update = function() { animation.update(); " +
				(PerformanceCounter ? "updateFpsCounter();" : "")
				+ " }";

			RenderBuildScenesScripts(document, context, script, scriptContext);

			script += "function init() {";
			script++;
			foreach (var scene in document.Scenes)
			{
				var sceneId = context.IDGenerator.GetId(scene);
				var fName = "build__" + sceneId;
				if (firstSceneId == null)
				{
					firstSceneId = sceneId;
				}
				// Scenes are built in document order, and the first one built is the one shown at
				// start.
				script += $"animation.{sceneId} = {fName}();";
			}
			script += $"animation.showScene(animation.{firstSceneId});";
			script--;
			script += "}";
		}

		/// <summary>
		/// Timelines rendered by this class get "update();" as their update snippet.
		/// </summary>
		protected override string GetAnimationUpdateScript() => "update();";
	}
}
