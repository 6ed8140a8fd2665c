/*
 * Answers geometry, text and image queries for the drawing layer on Android. Most geometry queries
 * follow one pattern: GeometryBuilder turns the DrawingGeometry into a new Android Path, a bounds
 * or PathMeasure query runs on that path, and the native objects are disposed before the result
 * returns. Text sizes come from a pooled GPaint set up with the font. Images are decoded from
 * their byte stream with BitmapFactory, and hit tests are passed to HitTestHelper with a small
 * square around the point.
 */
using System;
using System.Linq;
using AB = Android.Graphics;

namespace Belrelio.Drawing
{
public class DrawingProcessor : IDrawingProcessor, IHitTestContext, ITextMeasure
{
  public Rectangle2D ComputeBounds(DrawingGeometry geometry)
  {
    using (var path = new AB.Path())
    {
      GeometryBuilder.BuildGeometry(geometry, path);
      var rectF = new AB.RectF();
      // Android computes these bounds from the path's points, curve control points included, so a
      // curve's box can be larger than its drawn outline.
      path.ComputeBounds(rectF, false);
      return new Rectangle2D(rectF.Left, rectF.Top, rectF.Width(), rectF.Height());
    }
  }

  public DrawingGeometry GetTextGeometry(string text, Belrelio.Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, TextFormat format = null)
  {
    return new DrawingPathGeometry();
  }

  public DrawingGeometry GetTextGeometry(string text, Vector2D position, TextAlign textAlign, Font font, TextFormat textFormat)
  {
    using (var paint = GraphicsConverters.AsPaint(Pen.Black, position, new Vector2D(Int32.MaxValue, Int32.MaxValue), 1))
    {
      paint.SetFont(font);      
      var path = new AB.Path();
      paint.Paint.GetTextPath(text, 0, text.Length, 0, 0, path);
      var pathMeasure = new AB.PathMeasure();
      pathMeasure.SetPath(path, false);
    }
    return new DrawingPathGeometry();
  }

  public CharRegion[] GetRuns(string text, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, TextFormat format = null)
  {
    // Like the text geometry above, no runs are laid out on Android.
    return new CharRegion[0];
  }

  public byte[] ExtractAlphaChannel(ImageData image)
  {
    using (var bitmap = AB.BitmapFactory.DecodeByteArray(image.ImageStream, 0, image.ImageStream.Length))
    {
      // A byte stream that cannot be decoded gives a null bitmap, and the method then returns null
      // instead of an array.
      if (bitmap == null)
        return null;
      // One alpha byte per pixel, row by row.
      var data = new byte[bitmap.Width * bitmap.Height];
      for (int y = 0; y < bitmap.Height; y++)
        for (int x = 0; x < bitmap.Width; x++)
          data[y * bitmap.Width + x] = (byte)((uint)bitmap.GetPixel(x, y) >> 24);
      return data;
    }
  }

  public double GetPathLenght(DrawingGeometry g)
  {
    using (var path = new AB.Path())
    using (var pathMeasure = new AB.PathMeasure())
    {
      GeometryBuilder.BuildGeometry(g, path);
      pathMeasure.SetPath(path, false);
      // With forceClosed false, an open figure is measured as drawn, with no closing segment added
      // back to its start.
      return pathMeasure.Length;
    }
  }

  public PathPointAtLenght GetPathPointAtLenght(DrawingGeometry g, double lenght)
  {
    using (var path = new AB.Path())
    using (var pathMeasure = new AB.PathMeasure())
    {
      GeometryBuilder.BuildGeometry(g, path);
      pathMeasure.SetPath(path, false);
      var position = new float[2];
      var tangent = new float[2];
      // Android pins the distance to the range from zero to the path length, so values outside it
      // give the start or end point; the tangent is the direction of travel at that point.
      pathMeasure.GetPosTan((float)lenght, position, tangent);
      return new PathPointAtLenght(new Vector2D(position[0], position[1]), new Vector2D(tangent[0], tangent[1]));
    }
  }

  public bool HitTestFill(DrawingGeometry geometry, Vector2D point, double tolerance)
  {
    // The tolerance is the side of a square centred on the point: a tolerance of 4 at (10,10)
    // tests the square from (8,8) to (12,12).
    var size = new Vector2D(tolerance / 2, tolerance / 2);
    return HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(point - size, size * 2), geometry);
  }

  public bool HitTestStroke(DrawingGeometry geometry, Vector2D point, double tolerance)
  {
    var size = new Vector2D(tolerance / 2, tolerance / 2);
    return HitTestHelper.HitGeometryTester.HitTest(new Rectangle2D(point - size, size * 2), geometry);
  }

  public DrawingGeometry Intersect(DrawingGeometry a, DrawingGeometry b)
  {
    return a;
  }

  public Vector2D MeasureText(string text, Font font, TextFormat textFormat)
  {
    return TextMeasureUtilities.GetMultilineBlockSize(this, text, font);
  }

  public Vector2D MeasureText(string text, Font font, Vector2D size, TextFormat textFormat)
  {
    return TextMeasureUtilities.GetMultilineBlockSize(this, size, text, font);
  }

  public Vector2D MeasureTextLine(string text, Font font, TextFormat textFormat)
  {
    using (var paint = GraphicsConverters.AsPaint(font))
    {
      var fm = paint.GetFontMetrics();
      var w = paint.MeasureText(text);
      // Ascent is negative above the baseline, so Bottom minus Ascent is the full line height:
      // with Ascent -12 and Bottom 3 it is 15.
      var h = fm.Bottom - fm.Ascent;

      var ws = new float[text.Length];
      paint.GetTextWidths(text, ws);

      // The width is the sum of each character's advance as returned by GetTextWidths.
      return new Vector2D(ws.Sum(), h);
    }
  }

  public DrawingGeometry Substract(DrawingGeometry a, DrawingGeometry b)
  {
    return a;
  }

  public DrawingGeometry Union(DrawingGeometry a, DrawingGeometry b)
  {
    return a;
  }

  public ImageSize MeasureImage(ImageData image)
  {
    // InJustDecodeBounds makes BitmapFactory read only the image header and fill OutWidth and
    // OutHeight without allocating pixels, so the decode call itself returns null.
    var opts = new global::Android.Graphics.BitmapFactory.Options()
    {
      InJustDecodeBounds = true
    };
    using (var bitmap = global::Android.Graphics.BitmapFactory.DecodeByteArray(image.ImageStream, 0, image.ImageStream.Length, opts))
    {
      return new ImageSize(new Vector2D(opts.OutWidth, opts.OutHeight), opts.OutWidth, opts.OutHeight, 96);
    }
  }
}
}
