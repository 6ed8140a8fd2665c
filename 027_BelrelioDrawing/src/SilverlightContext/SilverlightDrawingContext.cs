/*
 * Renders drawing elements into Silverlight canvases, reusing the canvas's existing child elements
 * by position instead of rebuilding them on each pass. CreateElement resets the child cursor and
 * either reconciles a composite element's children through UpdateComposite, which keeps one nested
 * Canvas per child element matched by Tag, or lets the element draw itself through the OwnDraw*
 * overrides. Each OwnDraw* method fetches the element for the next slot, updates its properties
 * through Set* helpers that assign only when a value differs (doubles within 0.001), and applies
 * the current drawing state. Once Draw returns, children past the last used slot are removed. A
 * stack of DrawingState entries holds the accumulated transform and opacity from the push and pop
 * calls, and SetDrawingState applies them to each element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Belrelio.Drawing.SilverlightContext
{
    /// <summary>
    /// Создает элементы <see cref="FrameworkElement" />  и визуализирует их.
    /// </summary>
    public class SilverlightDrawingContext : DrawingContextBase
    {
        /// <summary>
        /// Canvas whose Children are being reused or appended. It is set by CreateElement and
        /// SetCanvas and read by OwnDrawDirect and UpdateComposite.
        /// </summary>
        private Canvas currentCanvas;
        /// <summary>
        /// Index of the last child used in the current pass; -1 means none yet. OwnDrawDirect
        /// increments it before use, so the first draw call targets child 0.
        /// </summary>
        private int childIndex = -1;

        /// <summary>
        /// Each entry holds the cumulative transform and opacity rather than a delta, so popping
        /// one restores the previous state with no recomputation. An empty stack stands for
        /// identity and opacity 1.
        /// </summary>
        readonly Stack<DrawingState> stateStack = new Stack<DrawingState>();

        internal SilverlightDrawingContext()
        {
        }

        #region (PRIVATE) Работа с иерархией

        /// <summary>
        /// Absolute tolerance of 0.001: 10.0004 and 10.0 count as equal, so the setter skips the
        /// write. Any comparison involving NaN yields false, so a NaN target or value is always
        /// treated as different.
        /// </summary>
        private bool EqualDoubles(double double1, double double2)
        {
            return Math.Abs(double1 - double2) < .001;
        }

        /// <summary>
        /// Field mapping is M00→M11, M10→M12, M01→M21, M11→M22, M02→OffsetX, M12→OffsetY. It must
        /// match the Matrix constructor order in SetDrawingState, or every comparison would fail
        /// and the transform would be rewritten on each pass.
        /// </summary>
        private bool EqualMatrix(AffineTransform matrix1, MatrixTransform matrix2)
        {
            if (EqualDoubles(matrix1.M00, matrix2.Matrix.M11)
                && EqualDoubles(matrix1.M10, matrix2.Matrix.M12)
                && EqualDoubles(matrix1.M01, matrix2.Matrix.M21)
                && EqualDoubles(matrix1.M11, matrix2.Matrix.M22)
                && EqualDoubles(matrix1.M02, matrix2.Matrix.OffsetX)
                && EqualDoubles(matrix1.M12, matrix2.Matrix.OffsetY))
                return true;
            return false;
        }

        /// <summary>
        /// Component-wise comparison with the same 0.001 tolerance. It is used for point lists and
        /// for RenderTransformOrigin.
        /// </summary>
        private bool EqualVectors(Vector2D vector1, Vector2D vector2)
        {
            if (EqualDoubles(vector1.X, vector2.X) && EqualDoubles(vector1.Y, vector2.Y))
                return true;
            else
                return false;
        }

        /// <summary>
        /// A null StrokeDashArray matches only a null dashArray. Otherwise both must have the same
        /// length and each entry must be within tolerance. A non-null target with a null dashArray
        /// counts as different. linePattern itself is dereferenced, so it must not be null.
        /// </summary>
        private bool EqualPattern(Shape target, LinePattern linePattern)
        {
            System.Windows.Media.DoubleCollection targetArray = target.StrokeDashArray;

            if (targetArray == null)
                return linePattern.dashArray == null;
            else if (linePattern.dashArray != null)
            {
                // A length mismatch is decided before the loop, which also keeps the indexer in
                // range.
                if (linePattern.dashArray.Length != targetArray.Count)
                    return false;
                for (int i = 0; i < linePattern.dashArray.Length; i++)
                {
                    if (!EqualDoubles(linePattern.dashArray[i], targetArray[i]))
                        return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Создает или обновляет коллекцию детей холста на основе указанного элемента.
        /// </summary>
        /// <param name="canvas">Обновляемый холст.</param>
        /// <param name="element">Элемент, на основе которого создается содержимое холста.</param>
        public void CreateElement(Canvas canvas, IDrawingElement element)
        {
            // Фиксируем изначальную ситуацию.
            childIndex = -1;
            // Starting at -1 makes the first drawn primitive reuse child 0 of this canvas.
            currentCanvas = canvas;

            // Обновляем элементы.
            if (element is ICompositeDrawingElement)
                UpdateComposite(element as ICompositeDrawingElement);
            else
            {
                // Draw calls back into the OwnDraw* overrides, each of which advances childIndex
                // and reuses or appends one child.
                element.Draw(this);

                // Если остались излишние элементы, то надо их удалить.
                if (childIndex < canvas.Children.Count - 1)
                {
                    // Removes from the end down to childIndex + 1 so the indices still to be
                    // removed do not shift. Example: 5 children with 3 used (childIndex 2) removes
                    // index 4, then index 3. Composite elements skip this step because
                    // UpdateComposite does its own removal.
                    for (int i = canvas.Children.Count - 1; i > childIndex; i--)
                    {
                        currentCanvas.Children.RemoveAt(i);
                    }
                }
            }

            // Applied after the content update, so a hidden element's canvas is still kept in sync
            // and only collapsed.
            canvas.Visibility = element.IsVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Reconciles by identity. A child whose Tag is one of element.Elements is kept and given a
        /// z-index equal to its position in that list. Any other child is removed. Each element
        /// with no matching child gets a new nested Canvas built through CreateElement. Children
        /// that already exist are not redrawn here; only their z-order is refreshed.
        /// </summary>
        internal void UpdateComposite(ICompositeDrawingElement element)
        {
            // Captured locally because the recursive CreateElement calls below reassign
            // currentCanvas to each new nested canvas.
            Canvas canvas = currentCanvas;
            List<IDrawingElement> existingElements = new List<IDrawingElement>();
            // Removal is deferred until after the loop, since the Children collection cannot be
            // changed while it is being enumerated.
            List<FrameworkElement> wrongElements = new List<FrameworkElement>();
            foreach (FrameworkElement child in canvas.Children)
            {
                // A child whose Tag is not an IDrawingElement gives null here and usually ends up
                // in wrongElements.
                IDrawingElement correspondingElem = child.Tag as IDrawingElement;

                if (element.Elements.Contains(correspondingElem))
                {
                    existingElements.Add(correspondingElem);

                    // Гарантируем правильный порядок в Zindex.
                    Canvas.SetZIndex(child, element.Elements.IndexOf(correspondingElem));
                }
                else
                    wrongElements.Add(child);
            }

            foreach (var added in element.Elements)
            {
                // Only elements with no matching child get a new canvas, so unchanged elements
                // keep their existing visual tree.
                if (!existingElements.Contains(added))
                {
                    Canvas newCanvas = new Canvas();
                    // Content is built before the canvas is tagged and attached. Tag is what later
                    // passes use to recognise this canvas.
                    CreateElement(newCanvas, added);
                    newCanvas.Tag = added;
                    canvas.Children.Add(newCanvas);
                    // The z-index is set after Add, again from the element's list position.
                    Canvas.SetZIndex(newCanvas, element.Elements.IndexOf(added));
                }
            }

            // Children are removed by reference, after both loops have finished enumerating.
            foreach (var wrong in wrongElements)
                canvas.Children.Remove(wrong);
        }

        /// <summary>
        /// Sets the target canvas without resetting childIndex, so any later draws continue from
        /// the current slot.
        /// </summary>
        internal void SetCanvas(Canvas canvas)
        {
            currentCanvas = canvas;
        }

        #endregion

        #region (PRIVATE) Обновление элементов (Обновляем только то, что нужно обновить)
        #region Общее
        /// <summary>
        /// Each Set* helper below writes a property only when the new value differs, so an element
        /// that did not change between passes keeps its property values untouched.
        /// </summary>
        private void SetWidth(FrameworkElement target, double value)
        {
            if (!EqualDoubles(target.Width, value))
                target.Width = value;
        }

        private void SetHeight(FrameworkElement target, double value)
        {
            if (!EqualDoubles(target.Height, value))
                target.Height = value;
        }

        /// <summary>
        /// A NaN value is ignored, so the element keeps its previous Top. SetLeft behaves the same
        /// way for Left.
        /// </summary>
        private void SetTop(FrameworkElement target, double value)
        {
            if (!EqualDoubles(Canvas.GetTop(target), value) && !Double.IsNaN(value))
                Canvas.SetTop(target, value);
        }

        private void SetLeft(FrameworkElement target, double value)
        {
            if (!EqualDoubles(Canvas.GetLeft(target), value) && !Double.IsNaN(value))
                Canvas.SetLeft(target, value);
        }

        private void SetBounds(FrameworkElement target, Rectangle2D bounds)
        {
            // Top, Left, Width and Height are all read from the rectangle returned by
            // GetPositiveRectangle, not from the raw argument.
            bounds = bounds.GetPositiveRectangle();
            SetTop(target, bounds.Location.Y);
            SetLeft(target, bounds.Location.X);
            SetWidth(target, bounds.Size.X);
            SetHeight(target, bounds.Size.Y);
        }

        /// <summary>
        /// Brushes are compared by reference, so Fill is left alone only when GetBrush returns the
        /// very same object as before. A null pattern clears the fill.
        /// </summary>
        private void SetFill(Shape target, FillPattern fill)
        {
            if (fill == null)
            {
                if (target.Fill != null)
                    target.Fill = null;
            }
            else
            {
                System.Windows.Media.Brush newBrush = SilverlightFillPatternVisitor.GetBrush(fill);
                if (target.Fill != newBrush)
                    target.Fill = newBrush;
            }
        }

        /// <summary>
        /// Same reference-comparison rule as SetFill, applied to a Grid's Background.
        /// </summary>
        private void SetBackground(Grid target, FillPattern fill)
        {
            if (fill == null)
            {
                if (target.Background != null)
                    target.Background = null;
            }
            else
            {
                System.Windows.Media.Brush newBrush = SilverlightFillPatternVisitor.GetBrush(fill);
                if (target.Background != newBrush)
                    target.Background = newBrush;
            }
        }

        /// <summary>
        /// Same rule as SetFill, applied to the shape outline.
        /// </summary>
        private void SetStroke(Shape target, FillPattern stroke)
        {
            if (stroke == null)
            {
                if (target.Stroke != null)
                    target.Stroke = null;
            }
            else
            {
                System.Windows.Media.Brush newBrush = SilverlightFillPatternVisitor.GetBrush(stroke);
                if (target.Stroke != newBrush)
                    target.Stroke = newBrush;
            }
        }

        private void SetStrokeWidth(Shape target, double width)
        {
            if (!EqualDoubles(target.StrokeThickness, width))
                target.StrokeThickness = width;
        }

        /// <summary>
        /// Only RadiusX is compared, because both radii are always written together and therefore
        /// stay equal.
        /// </summary>
        private void SetCornerRadius(Rectangle rectangle, double radius)
        {
            if (!EqualDoubles(rectangle.RadiusX, radius))
            {
                rectangle.RadiusX = radius;
                rectangle.RadiusY = radius;
            }
        }

        /// <summary>
        /// Text colour uses the same brush reference comparison as SetFill.
        /// </summary>
        private void SetTextFill(TextBlock target, FillPattern fill)
        {
            if (fill == null)
            {
                if (target.Foreground != null)
                    target.Foreground = null;
            }
            else
            {
                System.Windows.Media.Brush newBrush = SilverlightFillPatternVisitor.GetBrush(fill);
                if (target.Foreground != newBrush)
                    target.Foreground = newBrush;
            }
        }

        /// <summary>
        /// Compares by the family's Source string and creates a new FontFamily only on change.
        /// target.FontFamily must be non-null.
        /// </summary>
        private void SetFontFamily(TextBlock target, string fontFamily)
        {
            if (target.FontFamily.Source != fontFamily)
                target.FontFamily = new FontFamily(fontFamily);
        }

        /// <summary>
        /// Exact comparison, unlike the tolerance used for other doubles.
        /// </summary>
        private void SetFontSize(TextBlock target, double size)
        {
            if (target.FontSize != size)
                target.FontSize = size;
        }

        private void SetBold(TextBlock target, bool isBold)
        {
            FontWeight wantedWeight = isBold ? FontWeights.Bold : FontWeights.Normal;

            if (target.FontWeight != wantedWeight)
                target.FontWeight = wantedWeight;
        }

        private void SetItalic(TextBlock target, bool isItalic)
        {
            FontStyle wantedStyle = isItalic ? FontStyles.Italic : FontStyles.Normal;

            if (target.FontStyle != wantedStyle)
                target.FontStyle = wantedStyle;
        }

        private void SetText(TextBlock target, string text)
        {
            if (target.Text != text)
                target.Text = text;
        }

        private void SetVAlign(FrameworkElement target, VAlign align)
        {
            VerticalAlignment wantedAlign = DrawingUtilities.ConvertToVerticalAlignment(align);

            if (target.VerticalAlignment != wantedAlign)
                target.VerticalAlignment = wantedAlign;
        }

        /// <summary>
        /// Takes the text alignment and converts it to the element's horizontal alignment, so the
        /// box is placed the same way its text is aligned.
        /// </summary>
        private void SetHAlign(FrameworkElement target, TextAlign align)
        {
            HorizontalAlignment wantedAlign = DrawingUtilities.ConvertToHorizontalAlignment(align);

            if (target.HorizontalAlignment != wantedAlign)
                target.HorizontalAlignment = wantedAlign;
        }

        private void SetTextAlign(TextBlock target, TextAlign align)
        {
            TextAlignment wantedAlign = DrawingUtilities.ConvertToTextAlignment(align);

            if (target.TextAlignment != wantedAlign)
                target.TextAlignment = wantedAlign;
        }

        /// <summary>
        /// pen must be non-null. Stroke brush, thickness and dash pattern are each updated
        /// separately.
        /// </summary>
        private void SetPen(Shape target, Pen pen)
        {
            SetStroke(target, pen.Stroke);
            SetStrokeWidth(target, pen.StrokeWidth);
            SetStrokePattern(target, pen.StrokePattern);
        }

        /// <summary>
        /// GetStrokeDashArray is called only when EqualPattern reports a difference.
        /// </summary>
        private void SetStrokePattern(Shape target, LinePattern linePattern)
        {
            // Если отличаются - меняем.
            if (!EqualPattern(target, linePattern))
                target.StrokeDashArray = linePattern.GetStrokeDashArray();
        }

        private void SetFont(TextBlock target, Font font)
        {
            SetFontFamily(target, font.FontFamily);
            SetFontSize(target, font.FontSize);
            SetItalic(target, font.IsItalic);
            SetBold(target, font.IsBold);
        }

        private void SetEndPoint(Line target, Vector2D point)
        {
            if (!EqualDoubles(target.X2, point.X))
                target.X2 = point.X;
            if (!EqualDoubles(target.Y2, point.Y))
                target.Y2 = point.Y;
        }

        private void SetStartPoint(Line target, Vector2D point)
        {
            if (!EqualDoubles(target.X1, point.X))
                target.X1 = point.X;
            if (!EqualDoubles(target.Y1, point.Y))
                target.Y1 = point.Y;
        }

        /// <summary>
        /// Returns null to mean no update is needed. Example: old and new lists both have 3 points
        /// and one differs by 0.01, so the new list is returned. If it differs only by 0.0005, the
        /// result is null and the shape keeps its Points.
        /// </summary>
        private PointCollection GetPointCollectionForRefresh(PointCollection oldCollection, IEnumerable<Vector2D> points)
        {
            PointCollection newCollection = new PointCollection();
            foreach (Vector2D waPoint in points)
            {
                // Vector2D is added directly, which relies on its implicit conversion to Point.
                newCollection.Add(waPoint);
            }

            bool needToUpdate = false;
            // A null or different-length old list forces an update. It also sets needToUpdate,
            // which short-circuits the loop below before oldCollection is indexed.
            if (oldCollection == null || oldCollection.Count != newCollection.Count)
                needToUpdate = true;

            // Stops at the first point outside tolerance.
            for (int counter = 0; !needToUpdate && (counter < oldCollection.Count); ++counter)
                needToUpdate |= !EqualVectors(oldCollection[counter], newCollection[counter]);

            if (needToUpdate)
                return newCollection;
            return null;
        }

        private void SetPoints(Polygon target, IEnumerable<Vector2D> points)
        {
            PointCollection newCollection = GetPointCollectionForRefresh(target.Points, points);

            if (newCollection != null)
                target.Points = newCollection;
        }

        private void SetPoints(Polyline target, IEnumerable<Vector2D> points)
        {
            PointCollection newCollection = GetPointCollectionForRefresh(target.Points, points);

            if (newCollection != null)
                target.Points = newCollection;
        }

        private void SetStrokeLineJoin(Shape target, PenLineJoin penLineJoin)
        {
            if (target.StrokeLineJoin != penLineJoin)
                target.StrokeLineJoin = penLineJoin;
        }

        private void SetPathData(System.Windows.Shapes.Path target, Geometry geometry)
        {
            // GeometryWorkaround is given the geometry before Data is assigned. Unlike the other
            // setters, Data is replaced on every pass with no comparison.
            GeometryWorkaround.SetWorkarounData(target, geometry);

            target.Data = geometry;
        }

        /// <summary>
        /// Applies the top of the state stack to the element: the transform, a transform origin at
        /// the parent canvas's (0,0), and opacity. An existing MatrixTransform is reused and only
        /// its Matrix is replaced when it differs.
        /// </summary>
        private void SetDrawingState(FrameworkElement element)
        {
            DrawingState state = GetCurrentState();

            MatrixTransform matrix = element.RenderTransform as MatrixTransform;

            AffineTransform stateMatrix = state.Transform;

            // Any RenderTransform that is not a MatrixTransform, including null, is replaced by a
            // new identity MatrixTransform.
            if (matrix == null)
                element.RenderTransform = matrix = new MatrixTransform();

            if (!EqualMatrix(stateMatrix, matrix))
            {
                matrix.Matrix = new Matrix(
                    stateMatrix.M00, stateMatrix.M10,
                    stateMatrix.M01, stateMatrix.M11,
                    stateMatrix.M02, stateMatrix.M12);
                element.RenderTransform = matrix;
            }

            // Устанавливаем точку, относительно которой производится трансформация.
            Vector2D actualCurrentOrigin = element.RenderTransformOrigin;

            // Measure with unlimited space gives DesiredSize even before the element has been laid
            // out, when ActualWidth and ActualHeight can still be 0. The larger of the two is used
            // below.
            element.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

            double left = Canvas.GetLeft(element);
            double top = Canvas.GetTop(element);

            double width = Math.Max(element.ActualWidth, element.DesiredSize.Width);
            double height = Math.Max(element.ActualHeight, element.DesiredSize.Height);

            // Skipped for zero size, to avoid dividing by zero, and for NaN position or size. In
            // those cases the previous origin stays.
            if ((Math.Abs(width) > 1E-09) && (Math.Abs(height) > 1E-09)
                && !Double.IsNaN(left) && !Double.IsNaN(top)
                && !Double.IsNaN(width) && !Double.IsNaN(height))
            {
                // RenderTransformOrigin is a fraction of the element's size, so this places it at
                // the canvas origin. Example: Left 50, Top 20, size 100x40 gives (-0.5, -0.5), the
                // point 50 and 20 units up-left of the element, which is canvas (0,0). The
                // transform therefore acts in canvas coordinates.
                Vector2D newVector = new Vector2D(-left / width, -top / height);

                if (!EqualVectors(actualCurrentOrigin, newVector))
                    element.RenderTransformOrigin = newVector;
            }

            // Opacity is written on every call, without the difference check.
            element.Opacity = state.Opacity;
        }

        /// <summary>
        /// Подготавливает элемент к отрисовке.
        /// </summary>
        protected override object OwnDrawDirect(Func<object> objectToInsert)
        {
            // Инкрементируем index
            ++childIndex;

            /*
             * Если элементов на холсте меньше, чем нужно - добавляем
             * новый элемент. Если больше - получаем из списка элемент.
             */
            FrameworkElement element;
            // Past the last existing child, the factory is called and its result appended.
            // Otherwise the child at this index is reused whatever its type. Example: with 2
            // children, the third call has childIndex 2 > 1 and creates a new element.
            if (childIndex > currentCanvas.Children.Count - 1)
            {
                element = objectToInsert() as FrameworkElement;
                currentCanvas.Children.Add(element);
            }
            else
                element = currentCanvas.Children[childIndex] as FrameworkElement;
            /* Это был общий код для всех фигур (их создания и извлечения из холста если они там есть). */

            if (element != null)
                SetDrawingState(element);

            // Null when the reused child is not a FrameworkElement, in which case no drawing state
            // was applied.
            return element;
        }

        #endregion
        #region Конкретные примитивы
        /// <summary>
        /// Отрисовывает прямоугольник.
        /// </summary>
        /// <param name="location">Позиция прямоугольника (левый верхний угол).</param>
        /// <param name="size">Размер прямоугольника.</param>
        /// <param name="cornerRadius">Радиус скругляющей дуги на углах прямоугольника. 
        /// Если значение меньше или равно 0, то скругление не происходит.</param>
        /// <param name="fill">Отрисовщик, заливающий форму.</param>
        /// <param name="pen">Обводящее перо.</param>
        protected override void OwnDrawRectangle(
            Vector2D location, Vector2D size,
            double cornerRadius, FillPattern fill, Pen pen)
        {
            // Gets the element for the current slot as a Rectangle through the base class helper.
            Rectangle rect = GetElementToUpdate<Rectangle>();

            // Bounds are set before SetDrawingState so its origin calculation reads the new Left,
            // Top, Width and Height.
            SetBounds(rect, new Rectangle2D(location, size));
            SetFill(rect, fill);
            SetPen(rect, pen);
            SetCornerRadius(rect, cornerRadius);
            SetDrawingState(rect);
        }

        /// <summary>
        /// Отрисовывает эллипс.
        /// </summary>
        /// <param name="location">Позиция описывающего прямоугольника (левый верхний угол).</param>
        /// <param name="size">Размер описывающего прямоугольника.</param>
        /// <param name="fill">Отрисовщик, заливающий форму эллипса.</param>
        /// <param name="pen">Обводящее перо.</param>
        protected override void OwnDrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            // Same sequence as the rectangle, with no corner radius.
            Ellipse ellipse = GetElementToUpdate<Ellipse>();

            SetBounds(ellipse, new Rectangle2D(location, size));
            SetFill(ellipse, fill);
            SetPen(ellipse, pen);
            SetDrawingState(ellipse);
        }

        /// <summary>
        /// Отрисовывает линию.
        /// </summary>
        /// <param name="startPoint">Начальная точка линии.</param>
        /// <param name="endPoint">Конечная точка линии.</param>
        /// <param name="pen">Перо, которым обводится линия.</param>
        protected override void OwnDrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            // A Line has no Canvas position, so only its endpoints are set before SetDrawingState.
            Line line = GetElementToUpdate<Line>();

            SetStartPoint(line, startPoint);
            SetEndPoint(line, endPoint);
            SetPen(line, pen);
            SetDrawingState(line);
        }

        /// <summary>
        /// Отрисовывает многоугольник.
        /// </summary>
        /// <param name="points">Точки многоугольника.</param>
        /// <param name="fill">Отрисовщик, заполняющий фигуру.</param>
        /// <param name="pen">Перо, используемое для обводки линий многоугольника.</param>
        protected override void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
        {
            // The points are updated only if GetPointCollectionForRefresh finds a change.
            Polygon polygon = GetElementToUpdate<Polygon>();

            SetPoints(polygon, points);

            // Определяем стиль углов.
            SetStrokeLineJoin(polygon, PenLineJoin.Round);

            // Fill, then pen, then drawing state, the same order as the other shapes.
            SetFill(polygon, fill);
            SetPen(polygon, pen);
            SetDrawingState(polygon);
        }

        /// <summary>
        /// Отрисовывает ломаную.
        /// </summary>
        /// <param name="points">Точки ломаной.</param>
        /// <param name="pen">Перо, используемое для обводки линий многоугольника.</param>
        protected override void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen)
        {
            // Same as the polygon, with no fill.
            Polyline polyline = GetElementToUpdate<Polyline>();

            SetPoints(polyline, points);

            // Определяем стиль углов.
            SetStrokeLineJoin(polyline, PenLineJoin.Round);

            SetPen(polyline, pen);
            SetDrawingState(polyline);
        }

        /// <summary>
        /// Отрисовывает геометрию.
        /// </summary>
        /// <param name="geometry">Геометрия.</param>
        /// <param name="fill">Отрисовщик, заполняющий фигуру.</param>
        /// <param name="pen">Перо, используемое для обводки линий многоугольника.</param>
        protected override void OwnDrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            // The geometry is rebuilt by SilverlightGeometryBuilder on every call and always
            // reassigned by SetPathData.
            System.Windows.Shapes.Path path = GetElementToUpdate<System.Windows.Shapes.Path>();

            SetPathData(path, SilverlightGeometryBuilder.BuildGeometry(geometry));

            // Определяем стиль углов.
            SetStrokeLineJoin(path, PenLineJoin.Round);

            SetFill(path, fill);
            SetPen(path, pen);
            SetDrawingState(path);
        }

        /// <summary>
        /// Отображает растр в заданной позиции и с заданным размером.
        /// </summary>
        /// <param name="location">Позиция растра.</param>
        /// <param name="size">Размер.</param>        
        /// <param name="mode">Регулизует центровку и растяжку изображения в пределах доступной области.</param>
        protected override void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
        {
            // The Tag of the Image control holds the last ImageData drawn in this slot.
            Image imageControl = GetElementToUpdate<Image>();
            // The source is decoded again only when a different ImageData reference arrives in
            // this slot. Redrawing the same instance keeps the existing bitmap.
            if (imageControl.Tag != image)
            {
                imageControl.Source = GetImageSource(image);
                imageControl.Tag = image;
            }

            // Only PictureScaleMode.Stretch fills the bounds. Every other mode maps to Uniform,
            // which keeps the aspect ratio.
            Stretch newStretch = mode == PictureScaleMode.Stretch
                           ? Stretch.Fill
                           : Stretch.Uniform;
            if (imageControl.Stretch != newStretch)
                imageControl.Stretch = newStretch;

            SetBounds(imageControl, new Rectangle2D(location, size));
            // Applied after SetBounds so the transform origin is computed from the new bounds.
            SetDrawingState(imageControl);
        }

        /// <summary>
        /// Returns null when there is no byte stream or decoding fails, so the Image then shows
        /// nothing instead of throwing.
        /// </summary>
        private ImageSource GetImageSource(ImageData image)
        {
            if (image.ImageStream != null)
            {
                try
                {
                    BitmapImage result = new BitmapImage();
                    // SetSource throws on data it cannot decode, and that is caught below.
                    result.SetSource(new MemoryStream(image.ImageStream));
                    return result;
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Each text slot is an outer Grid holding an inner Grid holding a TextBlock. The outer
        /// Grid is positioned and transformed; the inner one carries the background and alignment.
        /// The setPosition callback decides the outer placement and runs after the content is set.
        /// </summary>
        private void CreateText(string text, VAlign vAlign, TextAlign textAlign,
                Font font, FillPattern textFill, FillPattern textBackground,
                Action<TextBlock, Grid, Grid> setPosition)
        {
            Grid grid = GetElementToUpdate<Grid>();
            TextBlock textBlock = null;
            Grid internalGrid = null;
            // The structure is built on first use only, and TextWrapping is set just then. A
            // reused Grid with children is assumed to have that same structure.
            if (grid.Children.Count == 0)
            {
                internalGrid = new Grid();
                grid.Children.Add(internalGrid);
                textBlock = new TextBlock();
                textBlock.TextWrapping = TextWrapping.Wrap;
                internalGrid.Children.Add(textBlock);
            }
            else
            {
                internalGrid = grid.Children[0] as Grid;
                textBlock = internalGrid.Children[0] as TextBlock;
            }

            // The background goes on the inner Grid, not the outer one.
            SetBackground(internalGrid, textBackground);
            SetFont(textBlock, font);
            SetTextFill(textBlock, textFill);
            SetText(textBlock, text);
            SetTextAlign(textBlock, textAlign);
            SetVAlign(internalGrid, vAlign);
            SetHAlign(internalGrid, textAlign);
            // Runs after the text and font are set, because the pivot overload measures the
            // TextBlock.
            setPosition(textBlock, internalGrid, grid);

            // Applied last so the origin calculation sees the outer Grid's final position and
            // size.
            SetDrawingState(grid);
        }

        /// <summary>
        /// Выводит текст внутрь заданного прямоугольника
        /// </summary>
        /// <param name="text">Отображаемый текст.</param>
        /// <param name="bounds">Описывающий прямоугольник.</param>
        /// <param name="vAlign">Вертикальное выравнивание.</param>
        /// <param name="textAlign">Выравнивание по ширине.</param>
        /// <param name="font">Шрифт.</param>
        /// <param name="textFill">Заполняющий рисовальщик по умолчанию.</param>
        /// <param name="textBackground">Заливка вокруг текста.</param>
        protected override void OwnDrawText(string text, Rectangle2D bounds,
            VAlign vAlign, TextAlign textAlign, Font font,
            FillPattern textFill, FillPattern textBackground)
        {
            // Normalised once, and the lambda below captures the normalised bounds.
            bounds = bounds.GetPositiveRectangle();

            CreateText(text, vAlign, textAlign, font, textFill, textBackground, (textBlock, internalGrid, grid) =>
                {
                    // The outer Grid takes the full rectangle, and the inner Grid is aligned
                    // inside it.
                    SetTop(grid, bounds.Top);
                    SetLeft(grid, bounds.Left);
                    SetWidth(grid, bounds.Width);
                    SetHeight(grid, bounds.Height);
                }
            );
        }

        /// <summary>
        /// Выводит текст внутрь заданного прямоугольника
        /// </summary>
        /// <param name="text">Отображаемый текст.</param>
        /// <param name="position">Опорная точка для выравнивания.</param>
        /// <param name="textPivot">Контрольная точка для выравнивания, заданная в координатах 
        /// описывающего прямоугольника (от левого верхнего угла прямоугольника).</param>
        /// <param name="textAlign">Выравнивание по ширине.</param>
        /// <param name="font">Шрифт.</param>
        /// <param name="textFill">Заполняющий рисовальщик по умолчанию.</param>
        /// <param name="textBackground">Заливка вокруг текста.</param>
        protected override void OwnDrawText(string text, Vector2D position, Vector2D textPivot,
            TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            // Vertical alignment is fixed to Middle here. The pivot controls placement instead.
            CreateText(text, VAlign.Middle, textAlign, font, textFill, textBackground, (textBlock, internalGrid, grid) =>
            {
                // UpdateLayout makes ActualWidth and ActualHeight reflect the text and font just
                // assigned.
                textBlock.UpdateLayout();
                Vector2D textSize = new Vector2D(textBlock.ActualWidth, textBlock.ActualHeight);
                // Example: text size 80x20 with pivot (0.5, 1) at position (100, 50) gives
                // top-left (60, 30) when multiplied component-wise.
                Vector2D leftTopPosition = position - textSize.MultiplyComponents(textPivot);
                SetTop(grid, leftTopPosition.Y);
                SetLeft(grid, leftTopPosition.X);
                // NaN makes the outer Grid size to its content. Because NaN never compares equal,
                // the assignment happens on every call.
                SetWidth(grid, Double.NaN);
                SetHeight(grid, Double.NaN);
            }
            );
        }
        #endregion

        #region Преобразования системы координат
        /// <summary>
        /// Snapshot of the accumulated transform and opacity, one per stack entry.
        /// </summary>
        private class DrawingState
        {
            /// <summary>
            /// Получает или задает преобразование холста.
            /// </summary>
            public AffineTransform Transform { get; set; }

            /// <summary>
            /// Получает или задает прозрачность холста.
            /// </summary>
            public double Opacity { get; set; }

            /// <summary>
            /// Возвращает состояния по умолчанию.
            /// </summary>
            public static DrawingState GetDefault()
            {
                // Returns a new instance each time, so callers never share the default object.
                return new DrawingState()
                {
                    Transform = AffineTransform.CreateIdentity(),
                    Opacity = 1
                };
            }
        }

        private DrawingState GetCurrentState()
        {
            // An empty stack yields the default state, so drawing outside any push still works.
            if (stateStack.Count > 0)
                return stateStack.Peek();
            else
                return DrawingState.GetDefault();
        }

        /// <summary>
        /// Добавляет преобразование системы координат поверх имеющихся.
        /// </summary>
        /// <param name="transform">Добавляемое преобразование.</param>
        protected override void OwnPushTransform(AffineTransform transform)
        {
            // The new state copies the old opacity and multiplies the new transform, on the left,
            // with the accumulated one.
            DrawingState oldState = GetCurrentState();

            // Текущее состояние, которое надо запушить
            DrawingState currentState = new DrawingState()
            {
                Transform = transform * oldState.Transform,
                Opacity = oldState.Opacity
            };

            stateStack.Push(currentState);
        }

        /// <summary>
        /// Добавляет прозрачность поверх имеющейся.
        /// </summary>
        /// <param name="opacity">Добавляемая прозрачность.</param>
        protected override void OwnPushOpacity(double opacity)
        {
            // Clamped to [0, 1] and multiplied into the current value. Example: 0.5 pushed over
            // 0.8 gives 0.4, and 1.5 clamps to 1.
            opacity = MathUtilities.Clamp(opacity, 0, 1);
            DrawingState oldState = GetCurrentState();

            // Текущее состояние, которое надо запушить
            DrawingState currentState = new DrawingState()
            {
                Transform = oldState.Transform,
                Opacity = oldState.Opacity * opacity
            };

            stateStack.Push(currentState);
        }

        /// <summary>
        /// Удаляет ранее добавленное преобразование системы координат.
        /// </summary>
        protected override void OwnPop()
        {
            // A Pop on an empty stack is ignored, leaving the default state in effect.
            if (stateStack.Count > 0)
                stateStack.Pop();
        }
        #endregion
        #endregion
    }
}
