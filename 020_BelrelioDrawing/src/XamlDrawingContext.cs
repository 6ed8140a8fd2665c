/*
 * Renders drawing calls into WPF Canvas children, and on redraw it updates the existing children
 * in place instead of rebuilding them. A pass starts by resetting childIndex, either in
 * CreateElement or in BeginExternalDraw after SetCanvas. Each Own* draw call claims the next child
 * slot through GetElementToUpdate, which reuses the element there when its type matches, and a
 * closing trim removes the slots the pass did not reach. Every setter compares before assigning,
 * so unchanged properties are left alone. Composite elements become nested child Canvases matched
 * by Tag, and a stack of DrawingState records supplies the transform and opacity that
 * SetDrawingState applies to each element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using xMatrix = Belrelio.AffineTransform;
using xMedia = System.Windows.Media;

namespace Belrelio.Drawing
{
    public class XamlDrawingContext : DrawingContextBase
    {
        /// <summary>
        /// Snapshot of the accumulated transform and opacity. Each push builds a new instance from
        /// the current top, so pushed entries are not modified afterwards.
        /// </summary>
        private class DrawingState
        {
            public xMatrix Transform { get; set; }

            public double Opacity { get; set; }

            /// <summary>
            /// Used whenever the stack is empty; a fresh instance is returned on each call, so no
            /// caller can alter a shared default.
            /// </summary>
            public static DrawingState GetDefault()
            {
                return new DrawingState { Transform = xMatrix.CreateIdentity(), Opacity = 1.0 };
            }
        }

        /// <summary>
        /// Canvas whose Children are being reused. CreateElement on a nested element reassigns it,
        /// so afterwards it points at the most recently created child canvas.
        /// </summary>
        private Canvas currentCanvas;
        /// <summary>
        /// Index of the last child slot claimed in the current pass; -1 means none yet. Children
        /// after it are removed when a pass ends.
        /// </summary>
        private int childIndex = -1;

        /// <summary>
        /// An empty stack means an identity transform and full opacity.
        /// </summary>
        private readonly Stack<DrawingState> stateStack = new Stack<DrawingState>();

        public XamlDrawingContext() : base(new XamlFontAnalyzerProvider())
        {
        }

        /// <summary>
        /// The 1e-3 tolerance absorbs rounding, so tiny differences don't trigger a reassignment:
        /// 10.0004 and 10.0 count as equal. A NaN operand makes the result false.
        /// </summary>
        private bool EqualDoubles(double double1, double double2)
        {
            return Math.Abs(double1 - double2) < 1e-3;
        }

        /// <summary>
        /// Maps the affine fields onto the WPF Matrix layout (M00→M11, M10→M12, M01→M21, M11→M22,
        /// M02→OffsetX, M12→OffsetY). SetDrawingState uses the same mapping when it builds the
        /// transform.
        /// </summary>
        private bool EqualMatrix(xMatrix matrix1, MatrixTransform matrix2)
        {
            return EqualDoubles(matrix1.M00, matrix2.Matrix.M11) &&
                EqualDoubles(matrix1.M10, matrix2.Matrix.M12) &&
                EqualDoubles(matrix1.M01, matrix2.Matrix.M21) &&
                EqualDoubles(matrix1.M11, matrix2.Matrix.M22) &&
                EqualDoubles(matrix1.M02, matrix2.Matrix.OffsetX) &&
                EqualDoubles(matrix1.M12, matrix2.Matrix.OffsetY);
        }

        private bool EqualVectors(Vector2D vector1, Vector2D vector2)
        {
            return EqualDoubles(vector1.X, vector2.X) && EqualDoubles(vector1.Y, vector2.Y);
        }

        /// <summary>
        /// Both sides null counts as equal. A null on only one side, a different count or any dash
        /// differing beyond the tolerance counts as different.
        /// </summary>
        private bool EqualPattern(Shape target, LinePattern linePattern)
        {
            var targetDashCollection = target.StrokeDashArray;
            if (targetDashCollection == null)
                return linePattern.DashWidths == null;

            if (linePattern.DashWidths != null)
            {
                if (linePattern.DashWidths.Count != targetDashCollection.Count)
                    return false;

                for(int i = 0; i < linePattern.DashWidths.Count; i++)
                {
                    if (!EqualDoubles(linePattern.DashWidths[i], targetDashCollection[i]))
                        return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Claims the next slot. Past the end, a new T is appended. A child of another type is
        /// replaced at the same index, so later slots keep their positions. A matching child is
        /// returned as is, still carrying its old property values for the setters to compare
        /// against.
        /// </summary>
        private T GetElementToUpdate<T>() where T : FrameworkElement, new()
        {
            childIndex++;
            if(childIndex > currentCanvas.Children.Count - 1)
            {
                var newObject = new T();
                currentCanvas.Children.Add(newObject);
                return newObject;
            }

            T child = currentCanvas.Children[childIndex] as T;
            if(child == null)
            {
                var newObject = new T();
                currentCanvas.Children.RemoveAt(childIndex);
                currentCanvas.Children.Insert(childIndex, newObject);
                return newObject;
            }

            return child;
        }

        /// <summary>
        /// Entry point for one drawing element on its own canvas. Composites go to UpdateComposite;
        /// other elements draw their visual into this context, claiming slots from 0. Children past
        /// the last claimed slot are then removed: with 5 existing children and childIndex ending
        /// at 2, indices 4 and 3 are removed.
        /// </summary>
        public void CreateElement(Canvas canvas, IDrawingElement element, bool isCollapsed = false)
        {
            childIndex = -1;
            currentCanvas = canvas;

            // A hidden parent collapses its whole subtree by passing the flag down.
            if (element is ICompositeDrawingElement)
                UpdateComposite(element as ICompositeDrawingElement, isCollapsed || !element.IsVisible);
            else
            {
                element.GetVisual(this).Draw(this);

                if(childIndex < canvas.Children.Count - 1)
                {
                    for(int i = canvas.Children.Count - 1; i > childIndex; i--)
                    {
                        currentCanvas.Children.RemoveAt(i);
                    }
                }
            }

            canvas.Visibility = element.IsVisible && !isCollapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Reconciles this canvas's child canvases with element.Elements by matching each child's
        /// Tag against the list. Matched children are kept and only reordered, with ZIndex set to
        /// their list position. Elements without a child get a new canvas drawn through
        /// CreateElement. Children whose Tag is not in the list are removed afterwards, outside the
        /// enumeration. The isCollapsed flag reaches only newly created children.
        /// </summary>
        internal void UpdateComposite(ICompositeDrawingElement element, bool isCollapsed = false)
        {
            // Held in a local because CreateElement below reassigns currentCanvas and childIndex
            // to the child canvas.
            Canvas canvas = currentCanvas;

            List<IDrawingElement> found = new List<IDrawingElement>();
            List<FrameworkElement> unneeded = new List<FrameworkElement>();
            foreach(FrameworkElement frameworkElement in canvas.Children)
            {
                IDrawingElement drawingElement = frameworkElement.Tag as IDrawingElement;
                if (element.Elements.Contains(drawingElement))
                {
                    found.Add(drawingElement);
                    Panel.SetZIndex(frameworkElement, element.Elements.IndexOf(drawingElement));
                }
                else
                    unneeded.Add(frameworkElement);
            }

            foreach(IDrawingElement childElement in element.Elements)
            {
                if (!found.Contains(childElement))
                {
                    var child = new Canvas();
                    CreateElement(child, childElement, isCollapsed);
                    // The Tag is the key the matching loop above uses on the next update.
                    child.Tag = childElement;
                    canvas.Children.Add(child);
                    Panel.SetZIndex(child, element.Elements.IndexOf(childElement));
                }
            }

            foreach (var child in unneeded)
                canvas.Children.Remove(child);
        }

        public void SetCanvas(Canvas canvas)
        {
            currentCanvas = canvas;
        }

        /// <summary>
        /// Used after SetCanvas to draw directly through this context. BeginExternalDraw resets the
        /// slot counter, and EndExternalDraw removes the children not claimed since then.
        /// </summary>
        public void BeginExternalDraw()
        {
            childIndex = -1;
        }

        public void EndExternalDraw()
        {
            if (childIndex < currentCanvas.Children.Count - 1)
            {
                for (int i = currentCanvas.Children.Count - 1; i > childIndex; i--)
                {
                    currentCanvas.Children.RemoveAt(i);
                }
            }
        }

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
        /// Canvas.GetTop is NaN while unset, which compares unequal and forces the first
        /// assignment; a NaN value is never written.
        /// </summary>
        private void SetTop(FrameworkElement target, double value)
        {
            if (!EqualDoubles(Canvas.GetTop(target), value) && !double.IsNaN(value))
                Canvas.SetTop(target, value);
        }

        private void SetLeft(FrameworkElement target, double value)
        {
            if (!EqualDoubles(Canvas.GetLeft(target), value) && !double.IsNaN(value))
                Canvas.SetLeft(target, value);
        }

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
            if(fill == null)
            {
                if (target.Fill != null)
                    target.Fill = null;
                
            }
            else
            {
                // GetBrush builds a new brush object on each call, or null when a bitmap fill's
                // image can't be decoded.
                var brush = XamlFillPatternVisitor.GetBrush(fill);
                if (target.Fill != brush)
                    target.Fill = brush;
            }
        }

        private void SetBackground(Grid target, FillPattern fill)
        {
            if (fill == null)
            {
                if (target.Background != null)
                    target.Background = null;

            }
            else
            {
                var brush = XamlFillPatternVisitor.GetBrush(fill);
                if (target.Background != brush)
                    target.Background = brush;
            }
        }

        private void SetStroke(Shape target, FillPattern stroke)
        {
            if(stroke == null)
            {
                if (target.Stroke != null)
                    target.Stroke = null;
            }
            else
            {
                var brush = XamlFillPatternVisitor.GetBrush(stroke);
                if (target.Stroke != brush)
                    target.Stroke = brush;
            }
        }

        private void SetStrokeWidth(Shape target, double width)
        {
            if (!EqualDoubles(target.StrokeThickness, width))
                target.StrokeThickness = width;
        }

        private void SetCornerRadius(Rectangle rectangle, double radius)
        {
            if(EqualDoubles(rectangle.RadiusX, radius) == false)
            {
                rectangle.RadiusX = radius;
                rectangle.RadiusY = radius;
            }
        }

        private void SetTextFill(TextBlock target, FillPattern fill)
        {
            if(fill == null)
            {
                if (target.Foreground != null)
                    target.Foreground = null;
            }
            else
            {
                Brush brush = XamlFillPatternVisitor.GetBrush(fill);
                if (target.Foreground != brush)
                    target.Foreground = brush;
            }
        }

        /// <summary>
        /// The "#Symbols" name maps to a font embedded as an application resource and loaded
        /// through a pack URI. The Source check avoids rebuilding the FontFamily when it is already
        /// set.
        /// </summary>
        private void SetFontFamily(TextBlock target, string fontFamily)
        {
            if (fontFamily == "#Symbols")
            {
                if(target.FontFamily.Source != "/Belrelio.Core.Xaml;component/Resources/#grapholiteicons")
                    target.FontFamily = new FontFamily(new Uri("pack://application:,,,/"), "/Belrelio.Core.Xaml;component/Resources/#grapholiteicons");
            }
            else
            {
                if (target.FontFamily.Source != fontFamily)
                    target.FontFamily = new FontFamily(fontFamily);
            }
        }

        private void SetFontSize(TextBlock target, double size)
        {
            if(target.FontSize != size)
                target.FontSize = size;
        }

        private void SetBold(TextBlock target, bool isBold)
        {
            var fontWeight = isBold ? FontWeights.Bold : FontWeights.Normal;
            if(target.FontWeight != fontWeight)
                target.FontWeight = fontWeight;
        }

        private void SetItalic(TextBlock target, bool isItalic)
        {
            var fontStyle = isItalic ? FontStyles.Italic : FontStyles.Normal;
            if(target.FontStyle != fontStyle)
                target.FontStyle = fontStyle;
        }

        private void SetText(TextBlock target, string text)
        {
            if (target.Text != text)
                target.Text = text;
        }

        private void SetVAlign(FrameworkElement target, VAlign align)
        {
            var verticalAlign = XamlUtilities.ConvertToVerticalAlignment(align);
            if (target.VerticalAlignment != verticalAlign)
                target.VerticalAlignment = verticalAlign;
        }

        private void SetHAlign(FrameworkElement target, TextAlign align)
        {
            var horizontalAlign = XamlUtilities.ConvertToHorizontalAlignment(align);
            if (target.HorizontalAlignment != horizontalAlign)
                target.HorizontalAlignment = horizontalAlign;
        }

        private void SetTextAlign(TextBlock target, TextAlign align)
        {
            var textAlign = XamlUtilities.ConvertToTextAlignment(align);
            if (target.TextAlignment != textAlign)
                target.TextAlignment = textAlign;
        }

        /// <summary>
        /// A null pen leaves the stroke, width and dashes of a reused element as they were.
        /// </summary>
        private void SetPen(Shape target, Pen pen)
        {
            if(pen != null)
            {
                SetStroke(target, pen.Stroke);
                SetStrokeWidth(target, pen.StrokeWidth);
                SetStrokePattern(target, pen.StrokePattern);
            }
        }

        private void SetStrokePattern(Shape target, LinePattern linePattern)
        {
            if(!EqualPattern(target, linePattern))
                target.StrokeDashArray = XamlUtilities.GetStrokeDashArray(linePattern);
        }

        private void SetFont(TextBlock target, Font font)
        {
            SetFontFamily(target, font.FontFamily);
            SetFontSize(target, font.FontSize);
            SetItalic(target, font.IsItalic);
            SetBold(target, font.IsBold);
        }

        private void SetEndPoint(global::System.Windows.Shapes.Line target, Vector2D point)
        {
            if (!EqualDoubles(target.X2, point.X))
                target.X2 = point.X;

            if (!EqualDoubles(target.Y2, point.Y))
                target.Y2 = point.Y;
        }

        private void SetStartPoint(global::System.Windows.Shapes.Line target, Vector2D point)
        {
            if (!EqualDoubles(target.X1, point.X))
                target.X1 = point.X;

            if (!EqualDoubles(target.Y1, point.Y))
                target.Y1 = point.Y;
        }

        /// <summary>
        /// Returns a new collection only when the points changed, and null otherwise, so callers
        /// assign only on change. A null old collection or a different count forces a refresh. The
        /// loop's !refreshNeeded condition both stops early and skips indexing a null old
        /// collection. Points are compared within the 1e-3 tolerance.
        /// </summary>
        private PointCollection GetPointCollectionForRefresh(PointCollection oldCollection, IEnumerable<Vector2D> points)
        {
            PointCollection newCollection = new PointCollection();
            foreach (var point in points)
                newCollection.Add(point.AsPoint());

            bool refreshNeeded = false;

            if (oldCollection == null || oldCollection.Count != newCollection.Count)
                refreshNeeded = true;

            for (int i = 0; !refreshNeeded && i < oldCollection.Count; i++)
                refreshNeeded |= !EqualVectors(oldCollection[i].AsVector2D(), newCollection[i].AsVector2D());

            if (refreshNeeded)
                return newCollection;

            return null;
        }

        private void SetPoints(global::System.Windows.Shapes.Polygon target, IEnumerable<Vector2D> points)
        {
            var col = GetPointCollectionForRefresh(target.Points, points);
            if (col != null)
                target.Points = col;
        }

        private void SetPoints(global::System.Windows.Shapes.Polyline target, IEnumerable<Vector2D> points)
        {
            var col = GetPointCollectionForRefresh(target.Points, points);
            if (col != null)
                target.Points = col;
        }

        private void SetStrokeLineJoin(Shape target, PenLineJoin penLineJoin)
        {
            if (target.StrokeLineJoin != penLineJoin)
                target.StrokeLineJoin = penLineJoin;
        }

        /// <summary>
        /// Assigned unconditionally because the caller builds a new geometry for each call.
        /// </summary>
        private void SetPathData(System.Windows.Shapes.Path target, Geometry geometry)
        {
            target.Data = geometry;
        }

        /// <summary>
        /// Applies the top DrawingState to an element. The transform is replaced only when it
        /// differs beyond the tolerance, while opacity is always written.
        /// </summary>
        private void SetDrawingState(FrameworkElement element)
        {
            DrawingState state = GetCurrentState();

            MatrixTransform transform = element.RenderTransform as MatrixTransform;
            xMatrix newTransform = state.Transform;

            // A fresh identity MatrixTransform gives the comparison below something to compare
            // against.
            if(transform == null)
                element.RenderTransform = transform = new MatrixTransform();

            if(!EqualMatrix(newTransform, transform))
            {
                transform = new MatrixTransform();

                transform.Matrix = new xMedia.Matrix(
                    newTransform.M00,
                    newTransform.M10,
                    newTransform.M01,
                    newTransform.M11,
                    newTransform.M02,
                    newTransform.M12
                    );

                element.RenderTransform = transform;
            }

            Vector2D renderTransformOrigin = element.RenderTransformOrigin.AsVector2D();

            //hack
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            // The Measure call above fills DesiredSize even before layout has run, so new elements
            // have a size here. The larger of the actual and desired sizes is used.
            var left = Canvas.GetLeft(element);
            var top = Canvas.GetTop(element);
            var width = Math.Max(element.ActualWidth, element.DesiredSize.Width);
            var height = Math.Max(element.ActualHeight, element.DesiredSize.Height);
            
            // A zero or NaN size, or an unset position, skips the origin update, which would
            // otherwise divide by zero or produce NaN.
            if (Math.Abs(width) > 1e-9 && Math.Abs(height) > 1e-9 && 
                !double.IsNaN(left) && !double.IsNaN(top) &&
                !double.IsNaN(width) && !double.IsNaN(height))
            {
                // RenderTransformOrigin is relative to the element's size, so this places the
                // origin at canvas point (0,0) and makes the state transform act in canvas
                // coordinates. For example, left 50, top 20, width 100 and height 40 give (-0.5,
                // -0.5).
                Vector2D newRenderTransformOrigin = new Vector2D(-left / width, -top / height);

                if (!EqualVectors(renderTransformOrigin, newRenderTransformOrigin))
                    element.RenderTransformOrigin = newRenderTransformOrigin.AsPoint();
            }

            element.Opacity = state.Opacity;
        }

        /// <summary>
        /// Lets callers insert their own element. The factory runs only when the slot is past the
        /// end. An existing child in the slot is reused whatever its type, and a
        /// non-FrameworkElement there yields null and gets no drawing state.
        /// </summary>
        protected override object OwnDrawDirect(Func<object> objectToInsert)
        {
            childIndex++;
            FrameworkElement newElement;

            if(childIndex > currentCanvas.Children.Count - 1)
            {
                newElement = objectToInsert() as FrameworkElement;
                currentCanvas.Children.Add(newElement);
            }
            else
            {
                newElement = currentCanvas.Children[childIndex] as FrameworkElement;
            }

            if(newElement != null)
                SetDrawingState(newElement);

            return newElement;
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
            global::System.Windows.Shapes.Line target = GetElementToUpdate<global::System.Windows.Shapes.Line>();
            SetStartPoint(target, startPoint);
            SetEndPoint(target, endPoint);
            SetPen(target, pen);
            SetDrawingState(target);
        }

        protected override void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
        {
            global::System.Windows.Shapes.Polygon target = GetElementToUpdate<global::System.Windows.Shapes.Polygon>();
            SetPoints(target, points);
            // Round joins are set for polygons, polylines and paths regardless of the pen.
            SetStrokeLineJoin(target, PenLineJoin.Round);
            SetFill(target, fill);
            SetPen(target, pen);
            SetDrawingState(target);
        }

        protected override void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen)
        {
            System.Windows.Shapes.Polyline target = GetElementToUpdate<System.Windows.Shapes.Polyline>();
            SetPoints(target, points);
            SetStrokeLineJoin(target, PenLineJoin.Round);
            SetPen(target, pen);
            SetDrawingState(target);
        }

        protected override void OwnDrawGeometry(DrawingGeometry geometry, FillPattern fill, Pen pen)
        {
            System.Windows.Shapes.Path target = GetElementToUpdate<System.Windows.Shapes.Path>();
            SetPathData(target, XamlGeometryBuilder.BuildGeometry(geometry));
            SetStrokeLineJoin(target, PenLineJoin.Round);
            SetFill(target, fill);
            SetPen(target, pen);
            SetDrawingState(target);
        }

        protected override void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
        {
            var target = GetElementToUpdate<Image>();

            // Tag holds the last ImageData reference, so the image is decoded again only when a
            // different object is passed.
            if (target.Tag != image)
            {
                target.Source = GetImageSource(image);
                target.Tag = image;
            }

            // Only Stretch maps to Fill; every other mode keeps the aspect ratio with Uniform.
            var stretch = mode == PictureScaleMode.Stretch ? xMedia.Stretch.Fill : xMedia.Stretch.Uniform;
            if (target.Stretch != stretch)
                target.Stretch = stretch;

            SetBounds(target, new Rectangle2D(location, size));
            SetDrawingState(target);
        }

        /// <summary>
        /// Decodes the image stream into a BitmapImage. A null stream or any exception during
        /// decoding gives null. XamlFillPatternVisitor also uses this for bitmap fills.
        /// </summary>
        internal static ImageSource GetImageSource(ImageData image)
        {
            ImageSource result = null;
            if(image.ImageStream != null)
            {
                try
                {
                    BitmapImage xamlImage = new BitmapImage();
                    xamlImage.BeginInit();
                    xamlImage.StreamSource = new MemoryStream(image.ImageStream);
                    xamlImage.EndInit();

                    result = xamlImage;
                }
                catch
                {
                    result = null;
                }
            }
           
            return result;
        }

        /// <summary>
        /// Each text slot is a Grid holding an inner Grid, which holds a wrapping TextBlock. The
        /// structure is built once, when the outer Grid is empty, and found by position afterwards.
        /// setPosition places and sizes the outer Grid differently for the two OwnDrawText
        /// overloads.
        /// </summary>
        private void CreateText(string text, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat, Action<TextBlock, Grid, Grid> setPosition)
        {
            Grid target = GetElementToUpdate<Grid>();

            TextBlock textBlock = null;
            Grid grid = null;

            if(target.Children.Count == 0)
            {
                grid = new Grid();
                target.Children.Add(grid);

                textBlock = new TextBlock();
                textBlock.TextWrapping = TextWrapping.Wrap;
                grid.Children.Add(textBlock);
            }
            else
            {
                grid = target.Children[0] as Grid;
                textBlock = grid.Children[0] as TextBlock;
            }

            SetBackground(grid, textBackground);
            SetFont(textBlock, font);
            SetTextFill(textBlock, textFill);
            // Tag stores the pair (text, format). Tuple equality compares both components, so the
            // inlines are rebuilt only when either one changed.
            var newTag = new Tuple<string, TextFormat>(text, textFormat);
            if (!object.Equals(newTag, textBlock.Tag))
            {
                if (TextFormat.IsEmptyOrNull(textFormat))
                {
                    textBlock.Inlines.Clear();
                    textBlock.Text = text;
                }
                else
                {
                    textBlock.Inlines.Clear();
                    // Text is emptied before the runs are added, so no plain text remains
                    // alongside the inlines.
                    textBlock.Text = "";
                    foreach (var run in textFormat.Runs)
                    {
                        // Each run takes its slice of the text by start index and length. Unset
                        // run properties (null, or a font size of 0) fall back to the base font.
                        textBlock.Inlines.Add(new Run
                        {
                            Text = text.Substring(run.StartIndex, run.Lenght),
                            FontFamily = new FontFamily(run.FontFamily ?? font.FontFamily),
                            FontSize = run.FontSize != 0 ? run.FontSize : font.FontSize,
                            FontWeight = (run.IsBold ?? font.IsBold) ? FontWeights.Bold : FontWeights.Normal,
                            FontStyle = (run.IsItalic ?? font.IsItalic) ? FontStyles.Italic : FontStyles.Normal
                        });
                    }
                }

                textBlock.Tag = newTag;
            }
            SetTextAlign(textBlock, textAlign);
            SetVAlign(grid, vAlign);
            SetHAlign(grid, textAlign);
            setPosition(textBlock, grid, target);
            SetDrawingState(target);
        }

        /// <summary>
        /// Box placement: the outer Grid takes the bounds after GetPositiveRectangle, and the
        /// alignments set in CreateText position the text inside it.
        /// </summary>
        protected override void OwnDrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat)
        {
            bounds = bounds.GetPositiveRectangle();
            CreateText(
                text,
                vAlign,
                textAlign,
                font,
                textFill,
                textBackground,
                textFormat,
                (textBlock, internalGrid, grid) =>
                {
                    SetTop(grid, bounds.Top);
                    SetLeft(grid, bounds.Left);
                    SetWidth(grid, bounds.Width);
                    SetHeight(grid, bounds.Height);
                }
                );
        }

        /// <summary>
        /// Pivot placement: the text is measured, and the pivot scales that size into an offset
        /// from position. For example, size (80,20), pivot (0.5,1) and position (100,100) give a
        /// top-left corner of (60,80). A NaN width and height let the grid size itself to its
        /// content.
        /// </summary>
        protected override void OwnDrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat)
        {
            CreateText(
                text,
                VAlign.Top,
                textAlign,
                font,
                textFill,
                textBackground,
                textFormat,
                (textBlock, internalGrid, grid) =>
                {
                    textBlock.UpdateLayout();
                    // Measurement uses the plain Text property with only the font family and size,
                    // not weight or style.
                    Vector2D size = new XamlFontAnalyzerProvider().GetMultilineBlockSize(textBlock.Text, new Font(textBlock.FontFamily.Source, textBlock.FontSize));
                    Vector2D ps = position - (size.MultiplyComponents(textPivot));

                    SetTop(grid, ps.Y);
                    SetLeft(grid, ps.X);
                    SetWidth(grid, double.NaN);
                    SetHeight(grid, double.NaN);
                }
                );
        }

        private DrawingState GetCurrentState()
        {
            if (stateStack.Count > 0)
                return stateStack.Peek();

            return DrawingState.GetDefault();
        }

        /// <summary>
        /// The new state combines the pushed transform with the accumulated one and keeps the
        /// current opacity.
        /// </summary>
        protected override void OwnPushTransform(xMatrix transform)
        {
            DrawingState prev = GetCurrentState();
            stateStack.Push(new DrawingState() { Transform = transform * prev.Transform, Opacity = prev.Opacity });
        }

        protected override void OwnPushOpacity(double opacity)
        {
            // The value is clamped first and then multiplied with the current opacity: pushing 0.5
            // under 0.8 gives 0.4, and 1.5 counts as 1.
            opacity = MathUtilities.Clamp(opacity, 0.0, 1.0);
            DrawingState prev = GetCurrentState();
            stateStack.Push(new DrawingState() { Transform = prev.Transform, Opacity = prev.Opacity * opacity });
        }

        /// <summary>
        /// Popping an empty stack does nothing, and the default state stays in effect.
        /// </summary>
        protected override void OwnPop()
        {
            if (stateStack.Count > 0)
                stateStack.Pop();
        }
    }
}
