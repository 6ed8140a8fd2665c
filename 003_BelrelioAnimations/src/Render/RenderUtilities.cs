/*
 * Static helpers shared by the renderers: checking whether a property is a transform, making a
 * render copy of a document reset to time zero, choosing a scene's main timeline, formatting
 * numbers for JavaScript, reading properties through reflection, and writing calls to element
 * event handlers.
 */
using Belrelio.Drawing;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Belrelio.Animations.Render
{
	public static class RenderUtilities
	{
		static string[] transformProperties = { "OffsetX", "OffsetY", "ScaleX", "ScaleY", "Rotation", "SkewX", "SkewY" };

		public static bool IsTransformProperty(string propertyName)
		{
			return transformProperties.Contains(propertyName);
		}

		public static Document CreateCopyForRender(Document document, SerializationService serializationService, IDrawingProcessor drawingProcessor)
		{
			// Works on a clone, moved to time 0 and updated, so rendering reads starting values
			// without changing the caller's document.
			var doc = serializationService.CreateClone(document);

			foreach (var scene in doc.Scenes)
			{
				AnimationUtilities.MoveTo(GetMainTimeline(scene), 0, drawingProcessor);
				scene.Update(new ElementUpdateArgs(drawingProcessor, serializationService, 0));
			}
			return doc;
		}

		public static SceneTimeline GetMainTimeline(Scene scene)
		{
			foreach (var st in scene.Timelines)
			{
				if (st.AutoStart)
				{
					return st;
				}
			}

			// Falls back to the first timeline when none is marked AutoStart; a scene with no
			// timelines throws here.
			return scene.Timelines[0];
		}

		public static string ToJS(this double number) 
			=> number.ToString("0.####", CultureInfo.InvariantCulture);

		public static object GetPropertyValue(object element, string propertyName) 
			=> element.GetType().GetRuntimeProperty(propertyName).GetValue(element);

		public static void WriteEventCall(ISupportEvents element, string eventName, ScriptContext scriptContext)
		{
			var evt = element.Events.ByName(eventName);
			if (evt != null)
			{
				// The call uses the ID registered for the element with the event name as postfix,
				// so the handler function must have been defined under that same ID.
				var id = scriptContext.GlobalContext.IDGenerator.GetId(element, "", evt.Event);
				scriptContext.Script.AppendLine(id + "();");
			}
		}
	}
}
