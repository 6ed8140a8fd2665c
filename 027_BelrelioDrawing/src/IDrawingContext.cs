/*
 * Declares the surface that elements draw onto: rectangles, ellipses, lines, polygons, polylines,
 * geometries, text and images, each taking the fill, pen or font it needs. Transforms, opacity and
 * translators are added through Push methods that share one argument-less Pop. DrawDirect takes a
 * factory for an object to insert and returns an object.
 */
using Belrelio;
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public interface IDrawingContext
    {
        void DrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen);
        void DrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen);
        void DrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen);
        void DrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen);
        void DrawPolyline(IEnumerable<Vector2D> points, Pen pen);
        void DrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen);
        void DrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground);
        /// <summary>
        /// Unlike the overload above, this places text at a point with a pivot, instead of laying
        /// it out in bounds with vertical alignment.
        /// </summary>
        void DrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground);
        void DrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode);
        object DrawDirect(Func<object> objectToInsert);
        void PushTransform(AffineTransform transform);
        void PushOpacity(double opacity);
        void PushTranslator(DrawingContextTranslator translator);
        void Pop();
    }
}
