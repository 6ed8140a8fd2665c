/*
 * Collects the result of drawing calls as Element objects instead of rendering them. Rectangles,
 * ellipses, lines, polygons and polylines are all turned into path geometry and passed to
 * OwnDrawGeometry, and point-anchored text becomes a rectangle-anchored OwnDrawText call; derived
 * classes build the elements there. A stack of transform and opacity states follows the push and
 * pop calls, and ApplyState applies the current state to an element. Convert drives one pass,
 * letting each drawing element draw its visual into the context and returning the accumulated
 * list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Base class for translatable to other framework context
	/// </summary>
	public abstract class ConverterDrawingContext : DrawingContextBase
	{
		protected ConverterDrawingContext(ITextMeasure textMeasure) : base(textMeasure)
		{
		}

		/// <summary>
		/// A read-only view created once over elements, so it also shows elements added after its
		/// first use.
		/// </summary>
		public ReadOnlyCollection<Element> ResultElements
		{
			get
			{
				if (resultElements == null)
				{
					resultElements = new ReadOnlyCollection<Element>(elements);
				}
				return resultElements;
			}
		}

		protected ReadOnlyCollection<Element> resultElements;
		protected readonly List<Element> elements = new List<Element>();

		/// <summary>
		/// Returns the context's own list rather than a copy, so repeated calls on the same context
		/// keep appending to it.
		/// </summary>
		public static List<Element> Convert(ConverterDrawingContext context, IEnumerable<IDrawingElement> drawingElements)
		{
			foreach (var element in drawingElements)
			{
				element.GetVisual(context).Draw(context);
			}
			return context.elements;
		}

		protected override void OwnDrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
		{
			OwnDrawGeometry(DrawingContextTranslatorUtils.ConvertRectangleToPath(location, size, cornerRadius), fill, pen);
		}

		protected override void OwnDrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
		{
			OwnDrawGeometry(DrawingContextTranslatorUtils.ConvertEllipseToPath(location, size), fill, pen);
		}

		protected override void OwnDrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
		{
			OwnDrawGeometry(DrawingContextTranslatorUtils.ConvertLineToPath(startPoint, endPoint), FillPattern.White, pen);
		}

		protected override void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
		{
			OwnDrawGeometry(DrawingContextTranslatorUtils.ConvertPolygonToPath(points), fill, pen);
		}

		protected override void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen)
		{
			OwnDrawGeometry(DrawingContextTranslatorUtils.ConvertPolylineToPath(points), FillPattern.White, pen);
		}

		protected override void OwnDrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat)
		{
			if (String.IsNullOrEmpty(text))
			{
				return;
			}
			// The pivot is a fraction of the text size: pivot (0.5, 0.5) with size (40, 10) at
			// (100, 100) puts the top-left corner at (80, 95).
			var ftxtSize = MeasureText(text, font, textFormat);
			var ftxt = position - ftxtSize.MultiplyComponents(textPivot);
			OwnDrawText(text, new Rectangle2D(ftxt, ftxtSize), VAlign.Top, textAlign, font, textFill, textBackground, textFormat);
		}

		protected override object OwnDrawDirect(Func<object> objectToInsert)
		{
			return objectToInsert();
		}

		/// <summary>
		/// The class that reflect state of drawing
		/// </summary>
		protected class DrawingState
		{
			public AffineTransform Transform
			{
				get;
				set;
			}

			public double Opacity
			{
				get;
				set;
			}

			public static DrawingState GetDefault()
			{
				return new DrawingState
				{
					Transform = AffineTransform.CreateIdentity(),
					Opacity = 1
				};
			}
		}

		private readonly Stack<DrawingState> stateStack = new Stack<DrawingState>();

		/// <summary>
		/// An empty stack yields a fresh identity state with opacity 1, which is not pushed.
		/// </summary>
		protected DrawingState GetCurrentState()
		{
			if (stateStack.Count > 0)
			{
				return stateStack.Peek();
			}
			return DrawingState.GetDefault();
		}

		protected override void OwnPushTransform(AffineTransform transform)
		{
			var state = GetCurrentState();
			// Each push stores the combined state, so a pop restores the parent without
			// recomputing it.
			stateStack.Push(new DrawingState
			{
				Transform = transform * state.Transform,
				Opacity = state.Opacity
			});
		}

		protected override void OwnPushOpacity(double opacity)
		{
			// Opacities multiply down the stack, so 0.5 inside 0.5 gives 0.25.
			opacity = MathUtilities.Clamp(opacity, 0, 1);
			var state = GetCurrentState();
			stateStack.Push(new DrawingState
			{
				Transform = state.Transform,
				Opacity = state.Opacity * opacity
			});
		}

		protected override void OwnPop()
		{
			// A pop on an empty stack is ignored.
			if (stateStack.Count > 0)
			{
				stateStack.Pop();
			}
		}

		/// <summary>
		/// Apply node transform and opacity
		/// </summary>
		/// <param name="element">Node to apply state</param>
		protected void ApplyState(RectangleBase element)
		{
			var state = GetCurrentState();
			element.Opacity = state.Opacity;
			// Location, size and rotation are transformed together, so rotation or scaling from
			// parent transforms carries over into the element's bounds.
			var newBounds = new LogicalBounds(element.Location, element.Size, element.Rotation);
			newBounds = newBounds.ApplyAffineTransform(state.Transform);
			element.Location = newBounds.Location;
			element.Size = newBounds.Size;
			element.Rotation = newBounds.Rotation;
		}
	}
}
