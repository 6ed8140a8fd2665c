/*
 * Acts as a drawing context that builds shapes instead of pixels. Each rectangle, ellipse, line or
 * general geometry call becomes a new PathShapeBlock, appended in call order to Result. Every
 * block carries the current accumulated transform and the standard ports. Text measurement is
 * passed through to the wrapped ITextMeasure.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	public class PathShapeDrawingContext : IDrawingContext, ITextMeasure
	{
		private ITextMeasure measure;
		private IList<PathShapeBlock> result;
		private IList<PathShapeBlock> currentList;
		/// <summary>
		/// The transform applied to newly recorded shapes. It starts as identity and is composed by
		/// StartTransform.
		/// </summary>
		private AffineTransform currentTransform = AffineTransform.CreateIdentity();
		/// <summary>
		/// Saves the outer transform at each StartTransform. Calls must be balanced: EndTransform
		/// on an empty stack throws InvalidOperationException from Stack.Pop.
		/// </summary>
		private Stack<AffineTransform> transformStack = new Stack<AffineTransform>();
		private Stack<ICompositeDrawingElement> groupStack = new Stack<ICompositeDrawingElement>();

		public PathShapeDrawingContext(ITextMeasure measure)
		{
			this.measure = measure;
			result = new List<PathShapeBlock>();
			currentList = result;

		}

		public IList<PathShapeBlock> Result { get { return result; } }

		public void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
		{
			DrawGeometry(DrawingPathUtilities.ConvertRectangleToPath(location, size, cornerRadius), fill, pen);
		}

		public void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
		{
			DrawGeometry(DrawingPathUtilities.ConvertEllipseToPath(location, size), fill, pen);
		}

		public void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
		{
			DrawGeometry(DrawingPathUtilities.ConvertLineToPath(startPoint, endPoint), FillPattern.White, pen);
		}

		public void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
		{
			// The pen is dereferenced, so a null pen throws. The transform is stored on the shape
			// rather than applied to the geometry's points.
			var path = new PathShapeBlock()
			{
				Fill = fill,
				Stroke = pen.Stroke,
				StrokeWidth = pen.StrokeWidth,
				StrokePattern = pen.StrokePattern,
				Transform = currentTransform
			};
			// Ports are added before the geometry is built, so every recorded shape has the
			// standard connection points.
			CustomConnectionPoint.CreateStandardPorts(path);
			PathShapeGeometryBuilder.BuildGeometry(path, geometry, 1);
			currentList.Add(path);
		}

		public void DrawImage(ImageData image, Vector2D location, Vector2D size)
		{
		}

		public void DrawText(string text, Vector2D position, TextAlign textAlign, Font font, FillPattern textFill, TextFormat? textFormat = null)
		{
		}

		public void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, TextFormat? textFormat = null)
		{
		}

		public void StartOpacityLayer(double opacity, Shadow shadow)
		{
		}

		public void EndOpacityLayer()
		{
		}

		public void StartTransform(AffineTransform transform)
		{
			transformStack.Push(currentTransform);
			// The new transform is composed with the enclosing one, so nested transforms
			// accumulate; EndTransform restores the saved outer value.
			currentTransform = transform * currentTransform;
		}

		public void EndTransform()
		{
			currentTransform = transformStack.Pop();
		}

		public void StartElement(object element)
		{
		}

		public void EndElement(object element)
		{
		}

		/// <summary>
		/// Measurement calls are forwarded unchanged to the wrapped measurer.
		/// </summary>
		public ImageSize MeasureImage(ImageData image)
		{
			return measure.MeasureImage(image);
		}

		public Vector2D MeasureText(string text, Font font, TextFormat? textFormat = null)
		{
			return measure.MeasureText(text, font, textFormat);
		}

		public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat? textFormat = null)
		{
			return measure.MeasureText(text, font, size, textFormat);
		}

		public Vector2D MeasureTextLine(string text, Font font, TextFormat? textFormat = null)
		{
			return measure.MeasureTextLine(text, font, textFormat);
		}
	}
}
