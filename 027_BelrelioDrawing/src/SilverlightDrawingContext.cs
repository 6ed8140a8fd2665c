/*
 * Renders drawing elements onto a System.Windows Canvas and reuses the canvas's existing child UI
 * elements between redraws instead of rebuilding them. CreateElement resets a child cursor and
 * hands the context to the element's Draw. Each Own* callback claims the next child slot through
 * GetElementToUpdate, reusing or replacing the child there, and writes a property only when its
 * value differs. SetDrawingState then applies the transform and opacity from the top of the state
 * stack. Children beyond the last slot drawn are trimmed. Composite elements instead map to nested
 * canvases matched by Tag, and push/pop calls layer transform and opacity states.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Belrelio.Drawing
{
    public class SilverlightDrawingContext : DrawingContextBase
    {
        /// <summary>
        /// Each pushed state already holds the combined transform and opacity of everything below
        /// it, so only the top entry is ever read.
        /// </summary>
        private readonly Stack<DrawingState> stateStack = new Stack<DrawingState>();
        /// <summary>
        /// Canvas whose Children the drawing callbacks are currently filling; CreateElement and
        /// SetCanvas replace it.
        /// </summary>
        private Canvas currentCanvas;
        /// <summary>
        /// Index of the last child slot claimed on currentCanvas; -1 means nothing has been drawn
        /// yet in the current pass.
        /// </summary>
        private int childIndex = -1;

        internal SilverlightDrawingContext()
        {
        }

        /// <summary>
        /// One snapshot of the accumulated render transform and opacity that SetDrawingState
        /// applies to every drawn element.
        /// </summary>
        private class DrawingState
        {
            public AffineTransform Transform { get; set; }
            public double Opacity { get; set; }
            
            public static DrawingState GetDefault()
            {
                return new DrawingState()
                           {
                               Transform = AffineTransform.CreateIdentity(),
                               Opacity = 1.0
                           };
            }
        }

        /// <summary>
        /// Tolerance used to decide whether a property has really changed; for example, a width of
        /// 10.0004 against 10 counts as equal and is not rewritten.
        /// </summary>
        private bool EqualDoubles(double double1, double double2)
        {
            return Math.Abs(double1 - double2) < 1E-3;
        }

        /// <summary>
        /// Compares an AffineTransform with a Matrix entry by entry: M00→M11, M10→M12, M01→M21,
        /// M11→M22, M02→OffsetX and M12→OffsetY. This is the same mapping SetDrawingState uses when
        /// it builds the Matrix. The nested ifs return true only when all six are within tolerance.
        /// </summary>
        private bool EqualMatrix(AffineTransform matrix1, MatrixTransform matrix2)
        {
            if (EqualDoubles(matrix1.M00, matrix2.Matrix.M11))
            if (EqualDoubles(matrix1.M10, matrix2.Matrix.M12))
            if (EqualDoubles(matrix1.M01, matrix2.Matrix.M21))
            if (EqualDoubles(matrix1.M11, matrix2.Matrix.M22))
            if (EqualDoubles(matrix1.M02, matrix2.Matrix.OffsetX))
            if (EqualDoubles(matrix1.M12, matrix2.Matrix.OffsetY)) return true;
            return false;
        }

        private bool EqualVectors(Vector2D vector1, Vector2D vector2)
        {
            return EqualDoubles(vector1.X, vector2.X) && EqualDoubles(vector1.Y, vector2.Y);
        }

        /// <summary>
        /// An element with no dash array matches only a pattern with no dash array. When both have
        /// one, they match if their lengths are equal and every entry is within tolerance. Any
        /// other combination counts as different.
        /// </summary>
        private bool EqualPattern(Shape target, LinePattern linePattern)
        {
            var targetPattern = target.StrokeDashArray; 
            if (targetPattern == null) return (linePattern.dashArray == null);
            else
            if (linePattern.dashArray!=null)
            {
                if (linePattern.dashArray.Length != targetPattern.Count) return false;
                for (int i = 0; i < linePattern.dashArray.Length; i++)
                {
                    if (!EqualDoubles( linePattern.dashArray[i], targetPattern[i])) return false;
                }
                return true;
            }
            return false;
        }

        private T GetElementToUpdate<T>() where T : FrameworkElement, new()
        {
            // The cursor advances on every call, so the n-th shape drawn in a pass always lands in
            // child slot n.
            childIndex++;
            if (childIndex > currentCanvas.Children.Count - 1)
            {
                //Полностью новый элемент
                T element = new T();
                currentCanvas.Children.Add(element);
                return element;
            }
            // The wrong-typed child is replaced in place rather than appended, so every later slot
            // keeps its index for the next draw call.
            if (currentCanvas.Children[childIndex] as T == null)
            {
                //элемент другого типа
                T newElement = new T();
                currentCanvas.Children.RemoveAt(childIndex);
                currentCanvas.Children.Insert(childIndex, newElement);
                return newElement;
            }
            //элемент того же типа, что нам нужно
            return (T)currentCanvas.Children[childIndex];
        }

        /// <summary>
        /// Draws one element into the given canvas. Leaf elements draw into the canvas's children
        /// directly, while composite elements get one child canvas per sub-element. The cursor and
        /// current canvas are reset first so the pass starts at slot 0.
        /// </summary>
        public void CreateElement(Canvas canvas, IDrawingElement element, bool isCollapsed = false)
        {
            childIndex = -1;
            currentCanvas = canvas;
            if (element is ICompositeDrawingElement)
            {
                // A hidden element forces its newly created descendants to be collapsed as well,
                // even when isCollapsed is false.
                UpdateComposite(element as ICompositeDrawingElement, isCollapsed ? true : !element.IsVisible);
            }
            else
            {
                element.Draw(this);
                // Removes children the draw did not reach. For example, if the canvas held 5
                // children and Draw produced 3 (childIndex 2), slots 4 and 3 are removed, from the
                // end so the indices stay valid.
                if (childIndex < canvas.Children.Count - 1)
                {
                    for (int i = canvas.Children.Count - 1; i > childIndex; i--)
                    {
                        currentCanvas.Children.RemoveAt(i);
                    }
                }
            }
            // Visibility is set on the canvas itself, after drawing, so a hidden element keeps its
            // children ready for when it is shown again.
            canvas.Visibility = (element.IsVisible && !isCollapsed) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Reconciles currentCanvas's children with the composite's Elements list by matching each
        /// child's Tag. Matched children are kept and given a z-index equal to their list position.
        /// Elements with no matching child get a new canvas, drawn through CreateElement. Children
        /// whose Tag matches no element are removed. Matched children are not redrawn here.
        /// </summary>
        internal void UpdateComposite(ICompositeDrawingElement element, bool isCollapsed = false)
        {
            // Kept in a local because the recursive CreateElement below overwrites currentCanvas
            // and childIndex.
            Canvas cCanvas = currentCanvas;
            List<IDrawingElement> updatedElements = new List<IDrawingElement>();
            List<FrameworkElement> toDelete = new List<FrameworkElement>();
            foreach (FrameworkElement canvas in cCanvas.Children)
            {
                IDrawingElement curElem = canvas.Tag as IDrawingElement;
                if (element.Elements.Contains(curElem))
                {
                    updatedElements.Add(curElem);
                    Panel.SetZIndex(canvas, element.Elements.IndexOf(curElem));
                }
                else
                {
                    // Removal is deferred to the last loop because the Children collection is
                    // being enumerated here.
                    toDelete.Add(canvas);
                }
            }
            foreach (IDrawingElement newElement in element.Elements)
            {
                if (!updatedElements.Contains(newElement))
                {
                    Canvas newCanvas = new Canvas();
                    // The child is drawn before it is tagged and added to cCanvas; on return the
                    // shared fields point at newCanvas rather than this composite's canvas.
                    CreateElement(newCanvas, newElement, isCollapsed);
                    newCanvas.Tag = newElement;
                    cCanvas.Children.Add(newCanvas);
                    // Z-order follows the position in Elements, not the order of Children, so
                    // appended canvases still stack correctly.
                    Panel.SetZIndex(newCanvas, element.Elements.IndexOf(newElement));
                }
            }
            foreach (FrameworkElement dElem in toDelete)
            {
                cCanvas.Children.Remove(dElem);
            }
        }

        /// <summary>
        /// Changes the target canvas without resetting childIndex, so the next draw call continues
        /// from the current cursor position.
        /// </summary>
        internal void SetCanvas(Canvas canvas)
        {
            currentCanvas = canvas;
        }

        private void SetWidth(FrameworkElement target, double value)
        {
            // A NaN value is never equal under the tolerance check, so passing NaN always writes
            // NaN; OwnDrawText relies on this for auto sizing.
            if (!EqualDoubles(target.Width, value)) target.Width = value;
        }

        private void SetHeight(FrameworkElement target, double value)
        {
            if (!EqualDoubles(target.Height, value)) target.Height = value;
        }
        
        private void SetTop(FrameworkElement target, double value)
        {
            // NaN positions are skipped, so an element keeps its previous Canvas.Top rather than
            // losing its position.
            if (!EqualDoubles(Canvas.GetTop(target), value) && !double.IsNaN(value)) Canvas.SetTop(target, value);
        }
        
        private void SetLeft(FrameworkElement target, double value)
        {
            if (!EqualDoubles(Canvas.GetLeft(target), value) && !double.IsNaN(value)) Canvas.SetLeft(target, value);
        }

        /// <summary>
        /// Location and size come from the GetPositiveRectangle result; each setter writes only
        /// when its value changed.
        /// </summary>
        private void SetBounds(FrameworkElement target, Rectangle2D bounds)
        {
            bounds = bounds.GetPositiveRectangle();
            SetTop(target, bounds.Location.Y);
            SetLeft(target, bounds.Location.X);
            SetWidth(target, bounds.Size.X);
            SetHeight(target, bounds.Size.Y);
        }

        private void SetFill(Shape target, FillPattern fill)
        {
            if (fill == null)
            {
                if (target.Fill != null) target.Fill = null;
            }
            else
            {
                Brush fillBrush = SilverlightFillPatternVisitor.GetBrush(fill);
                // Brushes are compared by reference, so the assignment is skipped only when
                // GetBrush returns the same brush instance as before.
                if (target.Fill != fillBrush) target.Fill = fillBrush;
            }
        }

        private void SetBackground(Grid target, FillPattern fill)
        {
            if (fill == null)
            {
                if (target.Background != null) target.Background = null;
            }
            else
            {
                Brush fillBrush = SilverlightFillPatternVisitor.GetBrush(fill);
                if (target.Background != fillBrush) target.Background = fillBrush;
            }
        }

        private void SetStroke(Shape target, FillPattern stroke)
        {
            if (stroke == null)
            {
                if (target.Stroke != null) target.Stroke = null;
            }
            else
            {
                Brush fillBrush = SilverlightFillPatternVisitor.GetBrush(stroke);
                if (target.Stroke != fillBrush) target.Stroke = fillBrush;
            }
        }

        private void SetStrokeWidth(Shape target, double width)
        {
            if (!EqualDoubles(target.StrokeThickness, width)) target.StrokeThickness = width;
        }

        private void SetCornerRadius(Rectangle rectangle, double radius)
        {
            // Only RadiusX is compared, because both radii are always written together here and so
            // stay equal.
            if (!EqualDoubles(rectangle.RadiusX, radius))
            {
                rectangle.RadiusX = radius;
                rectangle.RadiusY = radius;
            }
        }

        private void SetTextFill(TextBlock target, FillPattern fill)
        {
            if (fill == null)
            {
                if (target.Foreground != null) target.Foreground = null;
            }
            else
            {
                Brush fillBrush = SilverlightFillPatternVisitor.GetBrush(fill);
                if (target.Foreground != fillBrush) target.Foreground = fillBrush;
            }
        }

        private void SetFontFamily(TextBlock target, string fontFamily)
        {
            // Compares the family name string and builds a new FontFamily only when the name
            // differs.
            if (target.FontFamily.Source != fontFamily) target.FontFamily = new FontFamily(fontFamily);
        }

        private void SetFontSize(TextBlock target, double size)
        {
            // Font size is compared exactly, without the tolerance used for geometry.
            if (target.FontSize != size) target.FontSize = size;
        }

        private void SetBold(TextBlock target, bool isBold)
        {
            FontWeight weight = isBold ? FontWeights.Bold : FontWeights.Normal;
            if (target.FontWeight != weight) target.FontWeight = weight;
        }

        private void SetItalic(TextBlock target, bool isItalic)
        {
            FontStyle style = isItalic ? FontStyles.Italic : FontStyles.Normal;
            if (target.FontStyle != style) target.FontStyle = style;
        }

        private void SetText(TextBlock target, string text)
        {
            if (target.Text != text) target.Text = text;
        }

        private void SetVAlign(FrameworkElement target, VAlign align)
        {
            VerticalAlignment newAlignment = align.ConvertToVerticalAlignment();
            if (target.VerticalAlignment != newAlignment) target.VerticalAlignment = newAlignment;
        }

        private void SetHAlign(FrameworkElement target, TextAlign align)
        {
            HorizontalAlignment newAlignment = align.ConvertToHorizontalAlignment();
            if (target.HorizontalAlignment != newAlignment) target.HorizontalAlignment = newAlignment;
        }

        private void SetTextAlign(TextBlock target, TextAlign align)
        {
            TextAlignment newAlignment = align.ConvertToTextAlignment();
            if (target.TextAlignment != newAlignment) target.TextAlignment = newAlignment;
        }

        /// <summary>
        /// Pen colour, width and dash pattern are each checked separately, so a change to one does
        /// not rewrite the others.
        /// </summary>
        private void SetPen(Shape target, Pen pen)
        {
            SetStroke(target, pen.Stroke);
            SetStrokeWidth(target, pen.StrokeWidth);
            SetStrokePattern(target, pen.StrokePattern);
        }

        private void SetStrokePattern(Shape target, LinePattern linePattern)
        {
            // GetStrokeDashArray is called, building a new collection, only when the current
            // dashes differ from the pattern.
            if (!EqualPattern(target, linePattern)) target.StrokeDashArray = linePattern.GetStrokeDashArray();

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
            if (!EqualDoubles(target.X2, point.X)) target.X2 = point.X;
            if (!EqualDoubles(target.Y2, point.Y)) target.Y2 = point.Y;
        }

        private void SetStartPoint(Line target, Vector2D point)
        {
            if (!EqualDoubles(target.X1, point.X)) target.X1 = point.X;
            if (!EqualDoubles(target.Y1, point.Y)) target.Y1 = point.Y;
        }

        /// <summary>
        /// Builds the new point collection and returns it only if it differs from the old one in
        /// count or in any point, within tolerance. It returns null when nothing changed, which
        /// tells the callers to keep the existing Points.
        /// </summary>
        private PointCollection GetPointCollectionForRefresh(PointCollection oldCollection, IEnumerable<Vector2D> points)
        {
            PointCollection pCollection = new PointCollection();
            foreach (Vector2D point in points)
            {
                pCollection.Add(point);
            }
            bool needRefresh = false;
            // When oldCollection is null, needRefresh is already true, so the loop below stops
            // before it reads Count.
            if ((oldCollection == null) || (oldCollection.Count != pCollection.Count)) needRefresh = true;
            // The loop stops at the first differing point, because needRefresh becomes part of the
            // loop condition.
            for (int i = 0; !needRefresh && (i < oldCollection.Count); i++)
            {
                needRefresh |= !EqualVectors(oldCollection[i], pCollection[i]);
            }
            if (needRefresh)
                return pCollection;
            return null;
        }

        private void SetPoints(Polygon target, IEnumerable<Vector2D> points)
        {
            var newPointCollection = GetPointCollectionForRefresh(target.Points, points);
            if (newPointCollection != null) target.Points = newPointCollection;
        }

        private void SetPoints(Polyline target, IEnumerable<Vector2D> points)
        {
            var newPointCollection = GetPointCollectionForRefresh(target.Points, points);
            if (newPointCollection != null) target.Points = newPointCollection;
        }

        private void SetStrokeLineJoin(Shape target, PenLineJoin penLineJoin)
        {
            if (target.StrokeLineJoin != penLineJoin)
                target.StrokeLineJoin = penLineJoin;
        }

        private void SetPathData(Path target, Geometry geometry)
        {
            // GeometryWorkaround.SetWorkarounData runs before Data is assigned; the geometry is
            // reassigned on every draw, without a change check.
            GeometryWorkaround.SetWorkarounData(target, geometry);
            target.Data = geometry;
        }

        /// <summary>
        /// Applies the top state to an element. The transform is replaced only when it differs from
        /// the element's current MatrixTransform. RenderTransformOrigin is moved to the canvas
        /// origin so the transform acts in canvas coordinates. Opacity is always written.
        /// </summary>
        private void SetDrawingState(FrameworkElement element)
        {
            var curState = GetCurrentState();
            var elementTransform = element.RenderTransform as MatrixTransform;
            var enabledTransform = curState.Transform;
            // An element without a MatrixTransform first gets an identity one, so the comparison
            // below has something to compare against.
            if (elementTransform == null) element.RenderTransform = elementTransform = new MatrixTransform();
            if (!EqualMatrix(enabledTransform, elementTransform))
            {
                elementTransform = new MatrixTransform();
                // Matrix takes (M11, M12, M21, M22, OffsetX, OffsetY), which receive M00, M10,
                // M01, M11, M02 and M12.
                elementTransform.Matrix = new Matrix(
                    enabledTransform.M00, enabledTransform.M10,
                    enabledTransform.M01, enabledTransform.M11,
                    enabledTransform.M02, enabledTransform.M12);
                element.RenderTransform = elementTransform;
            }
            Vector2D elementPivot = element.RenderTransformOrigin;
            // Measuring with unlimited space fills DesiredSize for elements not yet laid out; the
            // larger of the actual and desired sizes is used below.
            element.Measure(new Size(double.PositiveInfinity,double.PositiveInfinity));
            double elementLeft = Canvas.GetLeft(element);
            double elementTop = Canvas.GetTop(element);
            double elementWidth = Math.Max(element.ActualWidth, element.DesiredSize.Width);
            double elementHeight = Math.Max(element.ActualHeight, element.DesiredSize.Height);
            // A zero or NaN size, or an unset Left or Top, would make the origin division
            // meaningless, so in that case the origin is left unchanged.
            if ((Math.Abs(elementWidth) > 1e-9) && (Math.Abs(elementHeight) > 1e-9) &&
                (!double.IsNaN(elementLeft)) && (!double.IsNaN(elementTop)) && (!double.IsNaN(elementWidth)) && (!double.IsNaN(elementHeight)))
            {
                // RenderTransformOrigin is relative to the element's size. For example, Left 50
                // with Width 100 gives x = -0.5, which places the origin 50 units left of the
                // element, at canvas x = 0.
                Vector2D pivot = new Vector2D(-elementLeft / elementWidth , -elementTop / elementHeight );
                if (!EqualVectors(elementPivot, pivot))
                {
                    element.RenderTransformOrigin = pivot;
                }
            }
            element.Opacity = curState.Opacity;
        }

        /// <summary>
        /// Advances the cursor like GetElementToUpdate. The factory is called only when the slot
        /// does not exist yet; an existing child in the slot is reused whatever its type.
        /// </summary>
        protected override object OwnDrawDirect(Func<object> objectToInsert)
        {
            childIndex++;
            FrameworkElement resultElement;
            if (childIndex > currentCanvas.Children.Count - 1)
            {
                resultElement = objectToInsert() as FrameworkElement;
                currentCanvas.Children.Add(resultElement);
            }
            else
            {
                resultElement = currentCanvas.Children[childIndex] as FrameworkElement;
            }
            // A factory result that is not a FrameworkElement becomes null here, so no state is
            // applied to it and null is returned.
            if (resultElement != null)
            {
                SetDrawingState(resultElement);
            }
            return resultElement;
        }

        protected override void OwnDrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            Rectangle target = GetElementToUpdate<Rectangle>();
            SetBounds(target, new Rectangle2D(location, size));
            SetFill(target, fill);
            SetPen(target, pen);
            SetCornerRadius(target, cornerRadius);
            SetDrawingState(target);
        }

        protected override void OwnDrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            Ellipse target = GetElementToUpdate<Ellipse>();
            SetBounds(target, new Rectangle2D(location, size));
            SetFill(target, fill);
            SetPen(target, pen);
            SetDrawingState(target);
        }

        protected override void OwnDrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            Line target = GetElementToUpdate<Line>();
            SetStartPoint(target, startPoint);
            SetEndPoint(target, endPoint);
            SetPen(target, pen);
            SetDrawingState(target);
        }

        protected override void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
        {
            Polygon target = GetElementToUpdate<Polygon>();
            SetPoints(target, points);
            // Polygons, polylines and paths always get rounded joins, whatever the pen says.
            SetStrokeLineJoin(target, PenLineJoin.Round);
            SetFill(target, fill);
            SetPen(target, pen);
            SetDrawingState(target);
        }

        protected override void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen)
        {
            Polyline target = GetElementToUpdate<Polyline>();
            SetPoints(target, points);
            SetStrokeLineJoin(target, PenLineJoin.Round);
            SetPen(target, pen);
            SetDrawingState(target);
        }

        protected override void OwnDrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            Path target = GetElementToUpdate<Path>();
            SetPathData(target, SilverlightGeometryBuilder.BuildGeometry(geometry));
            SetStrokeLineJoin(target, PenLineJoin.Round);
            SetFill(target, fill);
            SetPen(target, pen);
            SetDrawingState(target);
        }

        protected override void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
        {
            Image target = GetElementToUpdate<Image>();
            // Tag keeps the ImageData last shown, so the bitmap is decoded again only when a
            // different ImageData instance is drawn into this slot.
            if (target.Tag != image)
            {
                target.Source = GetImageSource(image);
                target.Tag = image;
            }
            // ScaleToFit keeps the aspect ratio (Uniform); every other mode stretches the image to
            // fill the bounds.
            Stretch stretch = mode == PictureScaleMode.ScaleToFit ? Stretch.Uniform : Stretch.Fill;
            if (target.Stretch != stretch) target.Stretch = stretch;
            SetBounds(target, new Rectangle2D(location, size));
            SetDrawingState(target);
        }

        /// <summary>
        /// Decodes the image bytes into a BitmapImage through a MemoryStream. A missing stream
        /// gives null, and any exception during decoding also gives null, so the Image is left
        /// empty.
        /// </summary>
        private ImageSource GetImageSource(ImageData image)
        {
            if (image.ImageStream == null) return null;
            try
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = new System.IO.MemoryStream(image.ImageStream);
                bitmapImage.EndInit();
                return bitmapImage;
            }
            catch { return null; }
        }

        /// <summary>
        /// Text is drawn as an outer Grid that holds an inner Grid wrapping a TextBlock. The inner
        /// grid carries the background and the alignment within the outer grid. setPosition sizes
        /// and places the outer grid, and the drawing state is applied last because the origin
        /// calculation reads that position and size.
        /// </summary>
        private void CreateText(string text, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, Action<TextBlock, Grid, Grid> setPosition)
        {
            Grid target = GetElementToUpdate<Grid>();
            TextBlock tBlock = null;
            Grid internalGrid = null;
            // The structure is built once when the Grid is new; a reused Grid is expected to
            // already hold the inner grid and TextBlock at child index 0.
            if (target.Children.Count == 0)
            {
                internalGrid = new Grid();
                target.Children.Add(internalGrid);
                tBlock = new TextBlock();
                tBlock.TextWrapping = TextWrapping.Wrap;
                internalGrid.Children.Add(tBlock);
            }
            else
            {
                internalGrid = target.Children[0] as Grid;
                tBlock = internalGrid.Children[0] as TextBlock;
            }
            SetBackground(internalGrid, textBackground);
            SetFont(tBlock, font);
            SetTextFill(tBlock, textFill);
            SetText(tBlock, text);
            SetTextAlign(tBlock, textAlign);
            SetVAlign(internalGrid, vAlign);
            // The same TextAlign value sets both the line alignment inside the TextBlock and the
            // inner grid's horizontal placement.
            SetHAlign(internalGrid, textAlign);
            setPosition(tBlock, internalGrid, target);
            SetDrawingState(target);
        }


        protected override void OwnDrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            // The rectangle is normalised once here so the positioning callback writes a fixed box
            // for the outer grid.
            bounds = bounds.GetPositiveRectangle();
            CreateText(text, vAlign, textAlign, font, textFill, textBackground, (textBlock, internalGrid, grid) =>
                        {
                            SetTop(grid, bounds.Top);
                            SetLeft(grid, bounds.Left);
                            SetWidth(grid, bounds.Width);
                            SetHeight(grid, bounds.Height);
                        });
        }

        /// <summary>
        /// Places text so that the point textPivot of the text's measured size sits at position;
        /// the grid then sizes itself to the text.
        /// </summary>
        protected override void OwnDrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground)
        {
            CreateText(text, VAlign.Middle, textAlign, font, textFill, textBackground, (textBlock, internalGrid, grid) =>
                        {
                            // The TextBlock is laid out first so its font family and size reflect
                            // the values just set.
                            textBlock.UpdateLayout();
                            // Measurement uses only the family and size, treated as neither bold
                            // nor italic.
                            Vector2D Size = new FontAnalyzerProvider().GetMultilineBlockSize(textBlock.Text, new Font(textBlock.FontFamily.Source, textBlock.FontSize, false, false));
                            // Component-wise offset: with size (80, 20), pivot (0.5, 0.5) and
                            // position (100, 50), the grid is placed at (60, 40).
                            Vector2D newPosition = position - Size.MultiplyComponents(textPivot);
                            SetTop(grid, newPosition.Y);
                            SetLeft(grid, newPosition.X);
                            // NaN width and height let the grid take the text's own size instead
                            // of keeping bounds from an earlier draw.
                            SetWidth(grid, double.NaN);
                            SetHeight(grid, double.NaN);
                        });
        }

        /// <summary>
        /// With an empty stack a fresh default state (identity, opacity 1) is returned, so drawing
        /// works without any push.
        /// </summary>
        private DrawingState GetCurrentState()
        {
            return (stateStack.Count > 0)
                       ? stateStack.Peek()
                       : DrawingState.GetDefault();
        }

        protected override void OwnPushTransform(AffineTransform transform)
        {
            DrawingState curState = GetCurrentState();
            // The new transform is multiplied with the accumulated one so that nested pushes
            // compose; the opacity is carried over unchanged.
            stateStack.Push(new DrawingState()
                                {
                                    Transform = transform * curState.Transform,
                                    Opacity = curState.Opacity,
                                });
        }

        protected override void OwnPushOpacity(double opacity)
        {
            // Opacities multiply after clamping: a current 0.5 with a pushed 0.4 gives 0.2, and a
            // pushed 1.5 is treated as 1.
            opacity = opacity.Clamp(0, 1);
            DrawingState curState = GetCurrentState();
            stateStack.Push(new DrawingState()
                                {
                                    Transform = curState.Transform,
                                    Opacity = curState.Opacity * opacity,
                                }); 
        }
        
        protected override void OwnPop()
        {
            // A pop with no matching push is ignored rather than throwing.
            if (stateStack.Count > 0) stateStack.Pop();
        }
    }
}
