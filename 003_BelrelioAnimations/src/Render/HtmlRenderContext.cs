/*
 * Shared state for one HTML render: the drawing processor, ID generators keyed by a namespace
 * object, and one AnimatedFillManager per scene and property-name pair. The default IDGenerator is
 * the one stored under the empty-string key. The names the runtime script uses for its own members
 * are reserved in it, so element IDs can never take those names.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Animations.Render
{
	public class HtmlRenderContext
	{
		public HtmlRenderContext(IDrawingProcessor drawingProcessor)
		{
			this.DrawingProcessor = drawingProcessor;
			this.IDGenerator = GetIDGenerator("");
			this.IDGenerator.Reserve("currentScene");
			this.IDGenerator.Reserve("showScene");
			this.IDGenerator.Reserve("update");
			this.IDGenerator.Reserve("_elements");
			this.IDGenerator.Reserve("svg");
			this.IDGenerator.Reserve("id");
		}

		Dictionary<object, IDGenerator> idGens = new Dictionary<object, IDGenerator>();

		/// <summary>
		/// Fill and Stroke of the same scene get separate managers because the key includes the
		/// property name; each manager is created with that name.
		/// </summary>
		Dictionary<Tuple<Scene, string>, AnimatedFillManager> fillManagers = new Dictionary<Tuple<Scene, string>, AnimatedFillManager>();

		public IDGenerator GetIDGenerator(object nameSpace) => idGens.GetOrCreate(nameSpace, k => new IDGenerator());

		public IDGenerator IDGenerator { get; }

		public IDrawingProcessor DrawingProcessor { get; }

		public AnimatedFillManager GetFillManager(Scene scene, string propertyName)
			=> fillManagers.GetOrCreate(Tuple.Create(scene, propertyName), k => new AnimatedFillManager(k.Item2));
	}
}
