/*
 * Turns element actions into JavaScript statements and appends them to the script builder taken
 * from the ScriptContext. Custom-script, URL and scene navigation actions are written here
 * directly. Every timeline action (pause, resume, play, reverse, start, go-to-time) is passed to
 * the injected animation renderer, so the output for those depends on that renderer.
 */
using System;
using System.Text;

namespace Belrelio.Animations.Render
{
	public class HtmlActionVisitor : IElementActionVisitor
	{
		public HtmlActionVisitor(ScriptContext context, IAnimationRenderer animationRenderer)
		{
			this.context = context;
			this.script = context.Script;
			this.animationRenderer = animationRenderer;
		}

		ScriptContext context;
		ScriptBuilder script;

		IAnimationRenderer animationRenderer;


		public void Visit(ExecuteJScriptAction executeJScriptAction)
		{
			script += executeJScriptAction.Script;
		}

		public void Visit(GoToUrlAction action)
		{
			if (action.OpenInNewWindow)
			{
				script += "window.open(" + ToJSStringLiteral(action.Url) + ", '_blank');";
			}
			else
			{
				script += "window.location = " + ToJSStringLiteral(action.Url) + ";";
			}
		}

		static string ToJSStringLiteral(string value)
		{
			var sb = new StringBuilder("'");
			foreach (var c in value ?? "")
			{
				if (c == '\\' || c == '\'' || c == '"' || c < 0x20 || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
				{
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.Append('\'').ToString();
		}

		public void Visit(GoToSceneAction action)
		{
			// Nothing is written unless the action sits inside both a Scene and a Document.
			var me = action.GetAncestor<Scene>();
			var doc = action.GetAncestor<Document>();
			if (me != null && doc != null)
			{
				var ind = doc.Scenes.IndexOf(me);
				Scene dest = null;
				// Next on the last scene and Previous on the first leave dest null, so no
				// statement is emitted. First reads Scenes[0], so it needs at least one scene.
				switch (action.RelativeScene)
				{
					case RelativeScene.First:
						dest = doc.Scenes[0];
						break;
					case RelativeScene.Next:
						if (ind < doc.Scenes.Count - 1)
						{
							dest = doc.Scenes[ind + 1];
						}
						break;
					case RelativeScene.Previous:
						if (ind > 0)
						{
							dest = doc.Scenes[ind - 1];
						}
						break;
					case RelativeScene.Specific:
						dest = action.Scene;
						break;
				}
				if (dest != null)
				{
					// The scene ID comes from the shared context, so it matches the animation.<id>
					// property that the generated init function assigns for that scene.
					var destScene = context.GetId(dest);
					script += $"animation.showScene(animation.{destScene});";
				}
			}
		}

		public void Visit(PauseTimelineAction action)
		{
			animationRenderer.RenderAction(context, action);
		}

		public void Visit(ResumeTimelineAction action)
		{
			animationRenderer.RenderAction(context, action);
		}

		public void Visit(PlayTimelineAction action)
		{
			animationRenderer.RenderAction(context, action);
		}


		public void Visit(ReverseTimelineAction action)
		{
			animationRenderer.RenderAction(context, action);
		}

		public void Visit(StartTimelineAction action)
		{
			animationRenderer.RenderAction(context, action);
		}

		public void Visit(GoToTimeAction action)
		{
			animationRenderer.RenderAction(context, action);
		}
	}
}
