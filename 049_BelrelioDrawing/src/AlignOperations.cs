/*
 * Aligns and resizes groups of drawing elements by resolving each element's ITransformer from the
 * container and working on its logical bounds. Align collects axis-aligned bounding boxes,
 * computes target locations, then moves each transformer by the difference. MakeSameSize copies
 * the first element's size to the rest.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
	public static class AlignOperations
	{
		/// <summary>
		/// Fractions along the union box: 0 lines up near edges, 0.5 centers, 1 lines up far edges.
		/// </summary>
		public const double AlignNear = 0;
		public const double AlignCenter = 0.5;
		public const double AlignFar = 1;

		static IList<Vector2D> Align(IEnumerable<Rectangle2D> rectangles, Direction direction, double position)
		{
			List<Vector2D> result = new List<Vector2D>();
			Rectangle2D unionRectangle = Rectangle2D.UnionAll(rectangles);			

			foreach(var rectangle in rectangles)
			{
				Vector2D newLocation = rectangle.Location;
				// Puts the same fraction of each rectangle at the same fraction of the union; only
				// the chosen axis changes. Example: union X from 0 with width 100, rectangle width
				// 20, position 0.5 gives 0 + 50 - 10 = 40, so its center lands at 50.
				newLocation[direction] = unionRectangle.Location[direction] + unionRectangle.Size[direction] * position - rectangle.Size[direction] * position;
				result.Add(newLocation);
			}

			return result;
		}

		public static void Align(IEnumerable<IDrawingElement> shapes, Direction direction, double position, IContainer container)
		{
			List<ITransformer> transformers = new List<ITransformer>();
			List<Rectangle2D> rectangles = new List<Rectangle2D>();
			foreach(IDrawingElement shape in shapes)
			{
				ITransformer transformer = container.Resolve<ITransformer>(shape);
				transformers.Add(transformer);
				rectangles.Add(transformer.GetLogicalBounds().GetBoundingBox());
			}
			IList<Vector2D> locations = Align(rectangles, direction, position);
			// Both lists were filled in one pass, so index i pairs a transformer, its original box
			// and its new location; Move gets a delta, new minus old.
			for(int i = 0; i < transformers.Count; i++)
				transformers[i].Move(locations[i] - rectangles[i].Location);
		}

		public static void MakeSameSize(IEnumerable<IDrawingElement> shapes, bool applyToWidth, bool applyToHeight, IContainer container)
		{
			Vector2D size = new Vector2D();
	
			bool firstShape = true;
			foreach(IDrawingElement shape in shapes)
			{
				ITransformer transformer = container.Resolve<ITransformer>(shape);
				
				if(firstShape)
				{
					// The first element only supplies the reference size and is left unchanged;
					// with no elements nothing happens.
					size = transformer.GetLogicalBounds().Size;
					firstShape = false;
				}
				else
				{
					LogicalBounds bounds = transformer.GetLogicalBounds();
					// Axes not selected keep the element's own size.
					bounds.Size = new Vector2D(applyToWidth ? size.X : bounds.Size.X, applyToHeight ? size.Y : bounds.Size.Y);
					transformer.SetLogicalBounds(bounds);
				}
			}
		}
	}

}
