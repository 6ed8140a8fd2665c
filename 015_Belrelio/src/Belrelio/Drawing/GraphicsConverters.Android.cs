/*
 * Extension methods that turn the library's colours, fills, pens, fonts, rectangles and transforms
 * into Android graphics objects, and matrices back into transforms. Methods that produce paints
 * take a GPaint from the pool through NewPaint and hand it to the caller, who returns it to the
 * pool by disposing it. Fill handling is passed to FillConverter.
 */
namespace Belrelio.Drawing
{
  using AB = Android.Graphics;
  public static class GraphicsConverters
  {
    public static AB.Color AsAndroidColor(this Color color, double opacity)
    {
      // The alpha is the colour's own alpha scaled by opacity and truncated: alpha 255 at opacity
      // 0.5 becomes 127.
      return new AB.Color((int)color.R, (int)color.G, (int)color.B, (int)(opacity * color.A));
    }

    public static void SetFill(this GPaint paint, FillPattern fill, Vector2D startPoint, Vector2D endPoint, double opacity)
    {
      FillConverter.SetFill(paint, fill, startPoint, endPoint, opacity);
    }

    public static GPaint AsPaint(this FillPattern fill, Vector2D startPoint, Vector2D endPoint, double opacity)
    {
      var paint = GPaint.NewPaint();
      FillConverter.SetFill(paint, fill, startPoint, endPoint, opacity);
      // Fill paints cover both the interior and the outline, while the pen paint below only
      // strokes.
      paint.Paint.SetStyle(AB.Paint.Style.FillAndStroke);
      return paint;
    }

    public static GPaint AsPaint(this Pen pen, Vector2D start, Vector2D end, double opacity)
    {
      var paint = GPaint.NewPaint();
      FillConverter.SetFill(paint, pen.Stroke, start, end, opacity);
      paint.SetStyle(AB.Paint.Style.Stroke);
      paint.StrokeCap = AB.Paint.Cap.Round;
      paint.StrokeWidth = (float)pen.StrokeWidth;
      if (pen.StrokePattern != null && pen.StrokePattern.DashWidths != null)
      {
        var intervals = new float[pen.StrokePattern.DashWidths.Count];
        for (int i = 0; i < intervals.Length; i++)
          intervals[i] = (float)(pen.StrokePattern.DashWidths[i] * pen.StrokeWidth);
        paint.SetPathEffect(new AB.DashPathEffect(intervals, 0));
      }
      return paint;
    }

    public static GPaint AsPaint(this Font font)
    {
      var paint = GPaint.NewPaint();
      paint.SetFont(font);
      return paint;
    }

    public static AB.Rect AsRect(this Rectangle2D rect)
    {
      // Each edge is truncated toward zero, so 10.7 becomes 10.
      return new AB.Rect((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
    }

    public static AB.Matrix AsMatrix(this AffineTransform transform)
    {
      var matrix = new AB.Matrix();
      matrix.Reset();
      // Android's matrix is row-major: the first row holds the x scale, x skew and x translation,
      // the second row the y counterparts, and the last row is fixed at 0, 0, 1.
      matrix.SetValues(new float[] 
      { 
        (float)transform.M00, (float)transform.M01, (float)transform.M02,
        (float)transform.M10, (float)transform.M11, (float)transform.M12,
        0, 0, 1});
      return matrix;
    }

    public static AffineTransform AsAffineTransform(this AB.Matrix matrix)
    {
      var array = new float[9];
      matrix.GetValues(array);
      try
      {
        // Only the first two rows are read back, so any perspective terms are dropped; any
        // exception from the constructor yields the identity.
        return new AffineTransform(array[0], array[1], array[2], array[3], array[4], array[5]);
      }
      catch
      {
        return AffineTransform.CreateIdentity();
      }
    }

    public static AB.RectF AsRectF(this Rectangle2D rect)
    {
      return new AB.RectF((float)rect.Left, (float)rect.Top, (float)rect.Right, (float)rect.Bottom);
    }

    public static AB.RectF AsRectF(this Vector2D size)
    {
      return new AB.RectF(0, 0, (float)size.X, (float)size.Y);
    }

    private static AB.TypefaceStyle AsFontStyle(this Font font)
    {
      if (!font.IsBold && !font.IsItalic)
        return AB.TypefaceStyle.Normal;
      else if (!font.IsBold && font.IsItalic)
        return AB.TypefaceStyle.Italic;
      else if (font.IsBold && !font.IsItalic)
        return AB.TypefaceStyle.Bold;
      else
        return AB.TypefaceStyle.BoldItalic;
    }

    public static AB.Typeface AsTypeface(this Font font)
    {
      // Typefaces are looked up in this order: a font file registered in TTFHelper for the family,
      // chosen by style key; then a custom font by name; and finally a system typeface of that
      // family in the matching style.
      if (TTFHelper.Fonts.ContainsKey(font.FontFamily))
      {
        if (font.IsBold && font.IsItalic)
          return AB.Typeface.CreateFromFile(TTFHelper.Fonts[font.FontFamily]["BoldItalic"]);
        else
        if (font.IsBold && !font.IsItalic)
          return AB.Typeface.CreateFromFile(TTFHelper.Fonts[font.FontFamily]["Bold"]);
        else
        if (!font.IsBold && font.IsItalic)
          return AB.Typeface.CreateFromFile(TTFHelper.Fonts[font.FontFamily]["Italic"]);
        else
          return AB.Typeface.CreateFromFile(TTFHelper.Fonts[font.FontFamily]["Regular"]);
      }
      else
      if (Core.CustomFonts.Names.ContainsKey(font.FontFamily))
        return Core.CustomFonts.GetFont(Core.CustomFonts.Names[font.FontFamily]);

      return AB.Typeface.Create(font.FontFamily, font.AsFontStyle());
    }

    public static void SetFont(this GPaint paint, Font font)
    {
      var typeface = font.AsTypeface();
      paint.SetTypeface(typeface);
      paint.TextSize = (float)font.FontSize;
      paint.LinearText = true;
      paint.Hinting = AB.PaintHinting.On;
    }
  }
}
