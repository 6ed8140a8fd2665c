/*
 * Records drawing calls into an MPicture through an Android canvas, and alongside it gathers
 * hit-test geometries with their transforms plus one bounding box around all of them. A caller
 * opens an element with BeginElement, draws through the protected Own* overrides, takes the hit
 * list from EndElement and then the finished picture from EndPicture. Transform and opacity pushes
 * save the canvas state and also track the accumulated matrix and opacity on two stacks that
 * OwnPop unwinds together. Decoded bitmaps are cached per ImageData across elements until Dispose
 * releases them.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Android.Graphics;

    /// <summary>
    /// Drawing context for Android
    /// </summary>
    public class AndroidDrawingContext : DrawingContextBase, IDisposable
    {
        /// <summary>
        /// Hit containers for the current element. When hit geometry is wanted, EndElement puts the
        /// overall bounding box at index 0, ahead of the per-shape entries.
        /// </summary>
        private List<HitContainer> geometries = new List<HitContainer>();
        /// <summary>
        /// Decoded bitmaps keyed by image. BeginElement does not clear this cache, so an image
        /// drawn again in a later element is not decoded again; only Dispose empties it.
        /// </summary>
        private Dictionary<ImageData, Bitmap> bitmaps = new Dictionary<ImageData, Bitmap>();
        
        /// <summary>
        /// When false, AddGeometries records nothing and EndElement returns the list without a
        /// bounding box. The shapes are still painted onto the canvas.
        /// </summary>
        private bool needGeometries = true;
        /// <summary>
        /// Set by BeginElement and cleared by EndPicture, so drawing calls must come between the
        /// two.
        /// </summary>
        private MPicture picture;
        private Android.Graphics.Canvas canvas;
        /// <summary>
        /// Size handed to BeginRecording for each element's picture.
        /// </summary>
        private int width;
        private int height;

        /// <summary>
        /// Running extents of all hit geometry after transformation. Init starts each minimum at
        /// MaxValue and each maximum at MinValue, so the first point applied sets all four.
        /// </summary>
        private double minX;
        private double minY;
        private double maxX;
        private double maxY;
        
        /// <summary>
        /// Copy of the matrix the canvas currently applies. The canvas keeps its own matrix
        /// internally, so this copy is what AddGeometries reads for hit testing. Each push replaces
        /// it with a new Matrix, and OwnPop disposes that one.
        /// </summary>
        private Matrix currentTransform = new Matrix();
        /// <summary>
        /// Both push kinds add an entry here and to opacities, so the two stacks always have the
        /// same depth when OwnPop pops both.
        /// </summary>
        private Stack<Matrix> transforms = new Stack<Matrix>();

        /// <summary>
        /// Multiplied into every paint created below; 1 means fully opaque.
        /// </summary>
        private double currentOpacity = 1;
        private Stack<double> opacities = new Stack<double>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AndroidDrawingContext"/> class.
        /// </summary>
        /// <param name="width">
        /// The width.
        /// </param>
        /// <param name="height">
        /// The height.
        /// </param>
        public AndroidDrawingContext(int width, int height) : base(new AndroidTextMeasure())
        {
            this.width = width;
            this.height = height;          
        }

        /// <summary>
        /// Begin element.
        /// </summary>
        /// <param name="needHitGeomerties">
        /// The need hit geomerties.
        /// </param>
        public void BeginElement(bool needHitGeomerties = true)
        {
            this.needGeometries = needHitGeomerties;
            // A new list is used rather than clearing the old one, so the list returned by the
            // previous EndElement stays intact for its caller.
            geometries = new List<HitContainer>();
            picture = new MPicture();
            // Every Own* method draws onto this recording canvas.
            canvas = picture.BeginRecording(width, height);
            // Resets the extents so the bounding box covers only this element.
            Init();
        }

        /// <summary>
        /// End element.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public List<HitContainer> EndElement()
        {
            if (needGeometries)
            {
                // For example, a single 10 by 10 square at (10,10) under the identity transform is
                // inflated to span 9..21 on both axes, giving a box at (9,9) of 12 by 12.
                geometries.Insert(0, new HitBoundingBox(new Rectangle2D(minX, minY, maxX - minX, maxY - minY)));
            }

            return geometries;
        }

        /// <summary>
        /// End picture.
        /// </summary>
        /// <returns>
        /// The <see cref="MPicture"/>.
        /// </returns>
        public MPicture EndPicture()
        {
            // Ending the recording finishes the picture. Both fields are then cleared, so the next
            // element needs BeginElement again.
            picture.EndRecording();
            MPicture result = picture;
            picture = null;
            canvas = null;
            return result;
        }

        private void Init()
        {
            minX = double.MaxValue;
            minY = double.MaxValue;
            maxX = double.MinValue;
            maxY = double.MinValue;
        }

        /// <summary>
        /// Widens the extents to include one transformed point.
        /// </summary>
        private void ApplyToPoint(Vector2D point)
        {
            minX = Math.Min(minX, point.X);
            maxX = Math.Max(maxX, point.X);
            minY = Math.Min(minY, point.Y);
            maxY = Math.Max(maxY, point.Y);
        }

        /// <summary>
        /// Records a geometry for hit testing and grows the extents by its transformed, inflated
        /// bounding box. This happens only when hit geometry is wanted and the box is not empty.
        /// </summary>
        private void AddGeometries(DrawingGeometry g)
        {
            if (needGeometries)
            {
                Rectangle2D rectGeometry = g.BoundingBox;
                if (rectGeometry != Rectangle2D.Empty)
                {
                    // Inflates the box by one unit on each side; (10,10,5,5) becomes (9,9,7,7). A
                    // horizontal line, whose box has no height, thus still adds a two-unit band to
                    // the extents.
                    rectGeometry = new Rectangle2D(rectGeometry.Location - new Vector2D(1, 1), rectGeometry.Size + new Vector2D(2, 2));
                    // All four corners are transformed because under rotation or skew any corner
                    // can become the extreme one.
                    AffineTransform transform = GraphicsConverters.AsAffineTransform(currentTransform);
                    ApplyToPoint(transform.Apply(rectGeometry.TopLeft));
                    ApplyToPoint(transform.Apply(rectGeometry.TopRight));
                    ApplyToPoint(transform.Apply(rectGeometry.BottomLeft));
                    ApplyToPoint(transform.Apply(rectGeometry.BottomRight));

                    // The container stores the geometry in local coordinates together with the
                    // transform that maps it onto the canvas.
                    geometries.Add(new GeometryHitContainer(g, transform));
                }
            }
        }

        /// <summary>
        /// Builds a closed outline running top-left, top-right, bottom-right, bottom-left and back,
        /// which is clockwise on screen where y grows downward.
        /// </summary>
        private void AddRect(DrawingPathGeometry pg, Rectangle2D rect)
        {
            pg.StartPoint = rect.TopLeft;
            pg.AddLine(rect.TopRight);
            pg.AddLine(rect.BottomRight);
            pg.AddLine(rect.BottomLeft);
            pg.AddLine(rect.TopLeft);
            pg.IsClosed = true;
        }

        /// <summary>
        /// Starts on the top edge one radius in from the corner. It alternates four straight runs
        /// with four clockwise arcs of the given radius, and the path is marked closed.
        /// </summary>
        private void AddRoundRect(DrawingPathGeometry pg, Rectangle2D rect, double cornerRadius)
        {
            Vector2D radius = new Vector2D(cornerRadius, cornerRadius);
            pg.StartPoint = rect.TopLeft + new Vector2D(cornerRadius, 0);
            pg.AddLine(rect.TopRight - new Vector2D(cornerRadius, 0));
            pg.AddArc(radius, 0, false, DrawingSweepDirection.Clockwise, rect.TopRight + new Vector2D(0, cornerRadius));
            pg.AddLine(rect.BottomRight - new Vector2D(0, cornerRadius));
            pg.AddArc(radius, 0, false, DrawingSweepDirection.Clockwise, rect.BottomRight - new Vector2D(cornerRadius, 0));
            pg.AddLine(rect.BottomLeft + new Vector2D(cornerRadius, 0));
            pg.AddArc(radius, 0, false, DrawingSweepDirection.Clockwise, rect.BottomLeft - new Vector2D(0, cornerRadius));
            pg.AddLine(rect.TopLeft - new Vector2D(0, cornerRadius));
            pg.AddArc(radius, 0, false, DrawingSweepDirection.Clockwise, rect.TopLeft + new Vector2D(cornerRadius, 0));
            pg.IsClosed = true;
        }

        /// <summary>
        /// Draw rectangle.
        /// </summary>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <param name="size">
        /// The size.
        /// </param>
        /// <param name="cornerRadius">
        /// The corner radius.
        /// </param>
        /// <param name="fill">
        /// The fill.
        /// </param>
        /// <param name="pen">
        /// The pen.
        /// </param>
        protected override void OwnDrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen)
        {
            // RectF takes left, top, right and bottom, so the far corner is location plus size.
            using (RectF rect = new RectF((float)location.X, (float)location.Y, (float)(location.X + size.X), (float)(location.Y + size.Y)))
            {
                // The fill is painted first so that the outline is drawn on top of it.
                if (fill != null)
                {
                    using (GPaint paint = GraphicsConverters.AsPaint(fill, location, location + size, currentOpacity))
                    {
                        // Only a radius of exactly 0 gives square corners. Any other value is used
                        // as both the x and y radius.
                        if (cornerRadius == 0)
                        {
                            canvas.DrawRect(rect, paint.Paint);
                        }
                        else
                        {
                            canvas.DrawRoundRect(rect, (float)cornerRadius, (float)cornerRadius, paint.Paint);
                        }

                    }
                }

                // The outline is skipped when there is no pen, when it has no stroke, or when its
                // width is 0.
                if (pen != null && pen.Stroke != null && pen.StrokeWidth != 0)
                {
                    using (GPaint paint = GraphicsConverters.AsPaint(pen, location, location + size, currentOpacity))
                    {
                        if (cornerRadius == 0)
                        {
                            canvas.DrawRect(rect, paint.Paint);
                        }
                        else
                        {
                            canvas.DrawRoundRect(rect, (float)cornerRadius, (float)cornerRadius, paint.Paint);
                        }
                    }
                }
            }

            DrawingPathGeometry g = new DrawingPathGeometry();
            // The hit geometry is recorded whether or not anything was painted. It is marked
            // filled only for a non-transparent fill, so a stroke-only or transparent rectangle is
            // recorded as an outline.
            g.IsFilled = fill != null && !FillPattern.IsFillTransparent(fill);
            if (cornerRadius == 0)
            {                
                AddRect(g, new Rectangle2D(location, size));
            }
            else
            {
                AddRoundRect(g, new Rectangle2D(location, size), cornerRadius);
            }

            AddGeometries(g);
        }

        /// <summary>
        /// Draw ellipse.
        /// </summary>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <param name="size">
        /// The size.
        /// </param>
        /// <param name="fill">
        /// The fill.
        /// </param>
        /// <param name="pen">
        /// The pen.
        /// </param>
        protected override void OwnDrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen)
        {
            // Fill and stroke use the same box, so the oval is inscribed in
            // location..location+size.
            using (RectF rect = new RectF((float)location.X, (float)location.Y, (float)(location.X + size.X), (float)(location.Y + size.Y)))
            {
                if (fill != null)
                {
                    using (GPaint paint = GraphicsConverters.AsPaint(fill, location, location + size, currentOpacity))
                    {
                        canvas.DrawOval(rect, paint.Paint);
                    }
                }

                if (pen != null && pen.StrokeWidth != 0 && pen.Stroke != null)
                {
                    using (GPaint paint = GraphicsConverters.AsPaint(pen, location, location + size, currentOpacity))
                    {
                        canvas.DrawOval(rect, paint.Paint);
                    }
                }
            }

            // Recorded for hit testing even when neither fill nor pen painted anything.
            AddGeometries(new DrawingEllipseGeometry(location, size));
        }

        /// <summary>
        /// Draw line.
        /// </summary>
        /// <param name="startPoint">
        /// The start point.
        /// </param>
        /// <param name="endPoint">
        /// The end point.
        /// </param>
        /// <param name="pen">
        /// The pen.
        /// </param>
        protected override void OwnDrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen)
        {
            // Skipped for a null pen, a missing stroke or zero width; the hit line is still
            // recorded below.
            if (pen != null && pen.Stroke != null && pen.StrokeWidth != 0)
            {
                using (GPaint paint = GraphicsConverters.AsPaint(pen, startPoint, endPoint, currentOpacity))
                {
                    canvas.DrawLine((float)startPoint.X, (float)startPoint.Y, (float)endPoint.X, (float)endPoint.Y, paint.Paint);
                }
            }

            AddGeometries(new DrawingLineGeometry(startPoint, endPoint));
        }

        /// <summary>
        /// Builds an Android path from the points, closed unless close is false; an empty sequence
        /// gives an empty path.
        /// </summary>
        private Path PointsToPath(IEnumerable<Vector2D> points, bool close = true)
        {
            Path result = new Path();
            IEnumerator<Vector2D> enumer = points.GetEnumerator();
            if (enumer.MoveNext())
            {
                result.MoveTo((float)enumer.Current.X, (float)enumer.Current.Y);
                while (enumer.MoveNext())
                {
                    result.LineTo((float)enumer.Current.X, (float)enumer.Current.Y);
                }
            }

            if (close)
            {
                // With no points the path stays empty, and Close is still applied when close is
                // true.
                result.Close();
            }

            return result;
        }

        /// <summary>
        /// Builds the path for hit testing; it keeps the geometry's default, closed, so a caller that
        /// draws an open figure opens it.
        /// </summary>
        private DrawingPathGeometry PointToGeometry(IEnumerable<Vector2D> points)
        {
            DrawingPathGeometry result = new DrawingPathGeometry();
            IEnumerator<Vector2D> enumer = points.GetEnumerator();
            if (enumer.MoveNext())
            {
                result.StartPoint = enumer.Current;
                while (enumer.MoveNext())
                {
                    result.AddLine(enumer.Current);
                }
            }

            return result;
        }

        /// <summary>
        /// Draw polygon.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="fill">
        /// The fill.
        /// </param>
        /// <param name="pen">
        /// The pen.
        /// </param>
        protected override void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen)
        {
            using (Path path = PointsToPath(points))
            using (RectF rect = new RectF())
            {
                // The path's bounds give the paints the polygon's box, since no box is passed in.
                path.ComputeBounds(rect, false);
                // The hit geometry comes from the same points and keeps the default closed state,
                // which matches the closed drawn path.
                DrawingPathGeometry g = PointToGeometry(points);
                
                if (fill != null)
                {
                    using (GPaint paint = GraphicsConverters.AsPaint(fill, new Vector2D(rect.Left, rect.Top), new Vector2D(rect.Right, rect.Bottom), currentOpacity))
                    {
                        canvas.DrawPath(path, paint.Paint);
                    }
                }

                if (pen != null && pen.Stroke != null && pen.StrokeWidth != 0)
                {
                    using (GPaint paint = GraphicsConverters.AsPaint(pen, new Vector2D(rect.Left, rect.Top), new Vector2D(rect.Right, rect.Bottom), currentOpacity))
                    {
                        canvas.DrawPath(path, paint.Paint);
                    }
                }

                // Same rule as for rectangles: only a non-transparent fill makes the hit polygon
                // filled.
                g.IsFilled = fill != null && !FillPattern.IsFillTransparent(fill);
                AddGeometries(g);           
            }
        }

        /// <summary>
        /// Draw polyline.
        /// </summary>
        /// <param name="points">
        /// The points.
        /// </param>
        /// <param name="pen">
        /// The pen.
        /// </param>
        protected override void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen)
        {
            using (Path path = PointsToPath(points, false))
            using (RectF rect = new RectF())
            {
                // The bounds of the open path are passed to AsPaint as the stroke's box.
                path.ComputeBounds(rect, false);

                using (GPaint paint = GraphicsConverters.AsPaint(pen, new Vector2D(rect.Left, rect.Top), new Vector2D(rect.Right, rect.Bottom), currentOpacity))
                {
                    canvas.DrawPath(path, paint.Paint);
                }

                DrawingPathGeometry g = PointToGeometry(points);
                // A polyline is hit-tested as an open, unfilled path, matching how it is drawn.
                g.IsFilled = false;
                g.IsClosed = false;
                AddGeometries(g);               
            }
        }
        

        /// <summary>
        /// Draw geometry.
        /// </summary>
        /// <param name="drawingGeometry">
        /// The drawing geometry.
        /// </param>
        /// <param name="fill">
        /// The fill.
        /// </param>
        /// <param name="pen">
        /// The pen.
        /// </param>
        protected override void OwnDrawGeometry(DrawingGeometry drawingGeometry, FillPattern fill, Pen pen)
        {
            // The painter draws the geometry first. The builder then flattens any groups into
            // separate path geometries, and each one is added with the current transform.
            AndroidGeometryPainter.DrawGeometry(drawingGeometry, canvas, fill, pen, currentOpacity);
            foreach (DrawingGeometry g in AndroidGeometryBuilder.BuildGeometry(drawingGeometry, GraphicsConverters.AsAffineTransform(currentTransform)))
            {
                AddGeometries(g);          
            }
        }

        /// <summary>
        /// Draw image.
        /// </summary>
        /// <param name="image">
        /// The image.
        /// </param>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <param name="size">
        /// The size.
        /// </param>
        /// <param name="mode">
        /// The mode.
        /// </param>
        protected override void OwnDrawImage(ImageData image, Vector2D location, Vector2D size, PictureScaleMode mode)
        {
            Bitmap bm = null;
            // A stored null means an earlier decode returned no bitmap. Such an entry is treated
            // as missing, so decoding is attempted again on each draw.
            if (bitmaps.ContainsKey(image))
            {
                bm = bitmaps[image];
            }

            if (bm == null)
            {
                // This first pass only reads the image dimensions and does not allocate pixels.
                BitmapFactory.Options options = new BitmapFactory.Options {InJustDecodeBounds = true};
                // Any failure while decoding leaves bm null, so nothing is drawn and no hit
                // rectangle is recorded.
                try
                {
                    BitmapFactory.DecodeByteArray(image.ImageStream, 0, image.ImageStream.Length, options);
                    int imageHeight = options.OutHeight;
                    int imageWidth = options.OutWidth;

                    int inSampleSize = 1;
                    if (imageWidth > size.X || imageHeight > size.Y)
                    {
                        // The ratio is taken on the larger axis. An 800 by 600 image for a 200 by
                        // 200 target gives max(4, 3) = 4, so the image is decoded at a quarter
                        // size. A 300 by 100 image gives 1.5, which casts to 1.
                        inSampleSize = (int)Math.Max(Math.Max(imageWidth / size.X, imageHeight / size.Y), 1);
                    }

                    options.InSampleSize = inSampleSize;
                    options.InJustDecodeBounds = false;
                    bm = BitmapFactory.DecodeByteArray(image.ImageStream, 0, image.ImageStream.Length, options);
                    // The result is stored even when it is null.
                    bitmaps[image] = bm;
                }
                catch
                {
                }
            }

            // Stays null unless a bitmap exists and its target box was computed. Only a non-null
            // value leads to a hit rectangle.
            RectF destArea = null;
            if (bm != null)
            {
                try
                {
                    float x = (float)location.X;
                    float y = (float)location.Y;
                    float w = bm.Width;
                    float h = bm.Height;
                    // Uniform scales to the target width, shrinks again if the height is still too
                    // big, then centres. A 200 by 100 bitmap in 100 by 100 becomes 100 by 50 at y
                    // plus 25. Every other mode stretches to the target size.
                    if (mode == PictureScaleMode.Uniform)
                    {
                        if (w != size.X)
                        {
                            float ratio = (float)size.X / w;
                            w = bm.Width * ratio;
                            h = h * ratio;
                        }

                        if (h > size.Y)
                        {
                            float ratio = (float)size.Y / h;
                            h = h * ratio;
                            w = w * ratio;
                        }

                        x = x + ((float)size.X - w) / 2;
                        y = y + ((float)size.Y - h) / 2;
                    }
                    else
                    {
                        w = (float)size.X;
                        h = (float)size.Y;
                    }

                    // The destination is the fitted area, not the whole target box, so for Uniform
                    // the centred letterbox is what gets drawn and hit-tested.
                    destArea = new RectF { Left = x, Top = y, Right = x + w, Bottom = y + h };
                    using (GPaint paint = GPaint.NewPaint())
                    {
                        // Opacity is mapped to an 8-bit alpha; 0.5 gives 127.
                        paint.Alpha = (int)(currentOpacity * 255);
                        // The whole bitmap is the source and is scaled into destArea.
                        canvas.DrawBitmap(bm, new Rect(0, 0, bm.Width, bm.Height), destArea, paint.Paint);
                    }
                }
                catch
                {
                }
            }

            if (destArea != null)
            {
                DrawingPathGeometry g = new DrawingPathGeometry();
                // The hit rectangle matches the drawn area. The RectF is disposed only after its
                // values have been copied.
                AddRect(g, new Rectangle2D(destArea.Left, destArea.Top, destArea.Width(), destArea.Height()));
                AddGeometries(g);
                destArea.Dispose();
            }
        }

        /// <summary>
        /// Draw text.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="bounds">
        /// The bounds.
        /// </param>
        /// <param name="vAlign">
        /// The v align.
        /// </param>
        /// <param name="textAlign">
        /// The text align.
        /// </param>
        /// <param name="font">
        /// The font.
        /// </param>
        /// <param name="textFill">
        /// The text fill.
        /// </param>
        /// <param name="textBackground">
        /// The text background.
        /// </param>
        protected override void OwnDrawText(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat)
        {
            // Text laid out in a box is clipped to that box.
            DrawTextInternal(text, bounds, vAlign, textAlign, font, textFill, textBackground, true);
        }

        /// <summary>
        /// Draw text.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="position">
        /// The position.
        /// </param>
        /// <param name="textPivot">
        /// The text pivot.
        /// </param>
        /// <param name="textAlign">
        /// The text align.
        /// </param>
        /// <param name="font">
        /// The font.
        /// </param>
        /// <param name="textFill">
        /// The text fill.
        /// </param>
        /// <param name="textBackground">
        /// The text background.
        /// </param>
        protected override void OwnDrawText(string text, Vector2D position, Vector2D textPivot, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, TextFormat textFormat)
        {
            if (!string.IsNullOrEmpty(text))
            {
                Vector2D size = MeasureText(text, font);
                // The pivot is a fraction of the measured size. With a pivot of (0.5, 0.5), a 100
                // by 20 text at (50,50) gets a box at (0,40), so the point lands at the text's
                // centre. This variant is top-aligned and not clipped.
                Vector2D textShift = new Vector2D(size.X * textPivot.X, size.Y * textPivot.Y);
                Rectangle2D bounds = new Rectangle2D(new Vector2D(position.X - textShift.X, position.Y - textShift.Y), new Vector2D(size.X, size.Y));
                DrawTextInternal(text, bounds, VAlign.Top, textAlign, font, textFill, textBackground, false);
            }
        }

        /// <summary>
        /// Wraps the text to the box width and draws it line by line, each line with an optional
        /// background. It records one filled hit rectangle per line.
        /// </summary>
        private void DrawTextInternal(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, FillPattern textFill, FillPattern textBackground, bool clip)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // The fill paint receives the box corners and the current opacity, then takes the
                // font's settings.
                using (GPaint paint = GraphicsConverters.AsPaint(textFill, bounds.TopLeft, bounds.BottomRight, currentOpacity))
                {
                    GraphicsConverters.SetFont(paint, font);
                    string[] textItems = this.SplitTextWithTransfers(bounds.Width, text, font);
                    using (Paint.FontMetrics fm = paint.GetFontMetrics())
                    {
                        // Android reports Ascent as negative, so Bottom minus Ascent is the full
                        // line height; an ascent of -16 and a bottom of 4 give 20.
                        float verticalSize = fm.Bottom - fm.Ascent;
                        float textHeight = verticalSize * textItems.Length;
                        // Half the width of a period, added as padding to the background width.
                        float maxLeftBearing = paint.MeasureText(".") / 2;

                        float x = 0;
                        float y = 0;

                        switch (vAlign)
                        {
                            case VAlign.Top:
                                // Top: the first baseline sits one ascent below the box top.
                                y = (float)bounds.Top - fm.Ascent;
                                break;
                            case VAlign.Center:
                                // Center, with one line of height 20 (ascent -16, bottom 4) in a
                                // box from 0 to 100: y = 0 + 50 + 10 - 0 - 4 = 56, so the line
                                // spans 40 to 60.
                                y = (float)(bounds.Top + bounds.Height / 2 + textHeight / 2 - verticalSize * (textItems.Length - 1) - fm.Bottom);
                                break;
                            case VAlign.Bottom:
                                // Bottom, with two such lines in a box ending at 100: y = 100 - 40
                                // + 16 = 76, so the block runs from 60 to 100.
                                y = (float)(bounds.Bottom - textHeight - fm.Ascent);
                                break;
                        }

                        foreach (string item in textItems)
                        {
                            float paintBackgroundX = 0;
                            float width = paint.MeasureText(item);
                            switch (textAlign)
                            {
                                case TextAlign.Left:
                                    {
                                        paint.TextAlign = Paint.Align.Left;
                                        x = (float)bounds.Left;
                                        paintBackgroundX = x;
                                        break;
                                    }

                                case TextAlign.Center:
                                    {
                                        paint.TextAlign = Paint.Align.Left;
                                        // Centre alignment still draws left-aligned, starting half
                                        // the line width left of the box centre.
                                        x = (float)(bounds.Left + bounds.Width / 2 - width / 2);
                                        paintBackgroundX = x;
                                        break;
                                    }

                                case TextAlign.Right:
                                    {
                                        // Right alignment makes x the line's right end. The
                                        // background therefore starts the line width plus the
                                        // padding to the left of it.
                                        paint.TextAlign = Paint.Align.Right;
                                        x = (float)bounds.Right;
                                        paintBackgroundX = x - width - maxLeftBearing;
                                        break;
                                    }
                            }

                            // Save and Restore around each line keep the clip and the background
                            // from affecting later drawing.
                            canvas.Save();
                            if (clip)
                            {
                                using (var r = GraphicsConverters.AsRectF(bounds))
                                {
                                    canvas.ClipRect(r);
                                }
                            }

                            // The background top is y + Ascent, which is the line's top. Its
                            // height is verticalSize - Bottom + Descent.
                            Vector2D paintBackgroundPoint = new Vector2D(paintBackgroundX, (y + fm.Ascent));
                            Vector2D paintBackgroundSize = new Vector2D(width + maxLeftBearing, verticalSize - fm.Bottom + fm.Descent);
                            if (textBackground != null)
                            {
                                // The background rectangle also records its own hit geometry.
                                OwnDrawRectangle(paintBackgroundPoint, paintBackgroundSize, 0, textBackground, null);
                            }

                            canvas.DrawText(item, x, y, paint.Paint);
                            canvas.Restore();
                            // The next line's baseline is one line height lower.
                            y += verticalSize;

                            DrawingPathGeometry g = new DrawingPathGeometry();
                            // Each line's rectangle is recorded as filled, even when there is no
                            // background.
                            g.IsFilled = true;
                            AddRect(g, new Rectangle2D(paintBackgroundPoint, paintBackgroundSize));
                            AddGeometries(g);
                        }
                    }
                } 
            }
        }

        /// <summary>
        /// The own draw direct.
        /// </summary>
        /// <param name="objectToInsert">
        /// The object to insert.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        protected override object OwnDrawDirect(Func<object> objectToInsert)
        {
            return null;            
        }

        /// <summary>
        /// Push own transform.
        /// </summary>
        /// <param name="transform">
        /// The transform.
        /// </param>
        protected override void OwnPushTransform(AffineTransform transform)
        {
            // Only the matrix is saved; the opacity is applied through the paints instead.
            canvas.Save(SaveFlags.Matrix);
            using (Matrix m = GraphicsConverters.AsMatrix(transform))
            {
                canvas.Concat(m);
                transforms.Push(currentTransform);
                // Works on a copy so the pushed matrix stays unchanged. The new value is the old
                // matrix concatenated with m, matching what Concat did to the canvas.
                currentTransform = new Matrix(currentTransform);
                currentTransform.SetConcat(currentTransform, m);
                // An opacity entry is pushed too, so OwnPop can pop both stacks.
                opacities.Push(currentOpacity);
            }
        }

        /// <summary>
        /// Push own opacity.
        /// </summary>
        /// <param name="opacity">
        /// The opacity.
        /// </param>
        protected override void OwnPushOpacity(double opacity)
        {
            canvas.Save(SaveFlags.HasAlphaLayer);
            // The previous value is pushed, so popping brings back what was in place before.
            this.opacities.Push(currentOpacity);
            // Opacities multiply, so pushing 0.5 twice gives 0.25.
            this.currentOpacity = opacity * currentOpacity;
            // A copy of the unchanged matrix is pushed for the same reason, which lets OwnPop
            // dispose currentTransform without touching the saved one.
            transforms.Push(currentTransform);
            currentTransform = new Matrix(currentTransform);            
        }

        /// <summary>
        /// Own pop.
        /// </summary>
        protected override void OwnPop()
        {
            // Restore undoes the Save made by either push. The copy made by that push is disposed,
            // and the saved matrix and opacity come back.
            canvas.Restore();
            if (currentTransform != null)
            {
                currentTransform.Dispose();
            }

            currentTransform = transforms.Pop();
            currentOpacity = opacities.Pop();
        }

        /// <summary>
        /// Dispose resorces.
        /// </summary>
        public void Dispose()
        {
            // The dictionary is swapped out before recycling, so draws after Dispose fill a new
            // cache. Recycle frees the pixel memory before the wrapper is disposed.
            Dictionary<ImageData, Bitmap> dBitmaps = bitmaps;
            bitmaps = new Dictionary<ImageData, Bitmap>();
            foreach (Bitmap value in dBitmaps.Values)
            {
                if (value != null)
                {
                    value.Recycle();
                    value.Dispose();
                }
            }
        }
    }
}
