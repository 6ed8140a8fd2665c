/*
 * Sets the shader or colour of a GPaint from a FillPattern by visiting it. SetFill builds a
 * short-lived converter whose constructor stores the paint, the box from startPoint to endPoint
 * and the opacity, then lets the fill dispatch to the matching Visit method. A null fill leaves
 * the paint untouched. Linear and bitmap fills are placed relative to that box, and each colour
 * has its alpha scaled by opacity.
 */
namespace Belrelio.Drawing
{
using AB = Android.Graphics;
public class FillConverter : IFillPatternVisitor
{
  private Vector2D startPoint;
  private Vector2D endPoint;
  private GPaint paint;
  double opacity;

  public static void SetFill(GPaint paint, FillPattern fill, Vector2D startPoint, Vector2D endPoint, double opacity)
  {
    new FillConverter(paint, fill, startPoint, endPoint, opacity);
  }

  private FillConverter(GPaint paint, FillPattern fill, Vector2D startPoint, Vector2D endPoint, double opacity)
  {
    this.paint = paint;
    this.startPoint = startPoint;
    this.endPoint = endPoint;
    this.opacity = opacity;
    if (fill != null)
      fill.Visit(this);
  }

  public void Visit(LinearFill fill)
  {
    var sp = fill.GetStartGradientPoint();
    var ep = fill.GetEndGradientPoint();
    // Gradient points are fractions of the box: with a box from (10,20) to (110,70) and a start
    // point of (0,0.5), len is (100,50) and the absolute start is (10,45).
    var len = endPoint - startPoint;
    var absStart = sp.MultiplyComponents(len) + startPoint;
    var absEnd = ep.MultiplyComponents(len) + startPoint;
    var fillShader = new AB.LinearGradient((float)absStart.X, (float)absStart.Y,
      (float)absEnd.X, (float)absEnd.Y,
      fill.StartColor.AsAndroidColor(opacity),
      fill.EndColor.AsAndroidColor(opacity), AB.Shader.TileMode.Clamp);
    paint.SetShader(fillShader);
  }

  public void Visit(MultiStepLinearFill fill)
  {
    var colors = new int[fill.Stops.Count];
    var positions = new float[fill.Stops.Count];
    for (int i = 0; i < fill.Stops.Count; i++)
    {
      colors[i] = fill.Stops[i].Color.AsAndroidColor(opacity).ToArgb();
      // Stop offsets are passed unchanged as Android gradient positions, in the same order as the
      // colours.
      positions[i] = (float)fill.Stops[i].Offset;
    }

    // As in the two-colour case, the points are fractions of the box, offset by its start corner.
    var fillShader = new AB.LinearGradient(
      (float)(startPoint.X + fill.StartPoint.X * (endPoint.X - startPoint.X)),
      (float)(startPoint.Y + fill.StartPoint.Y * (endPoint.Y - startPoint.Y)),
      (float)(startPoint.X + fill.EndPoint.X * (endPoint.X - startPoint.X)),
      (float)(startPoint.Y + fill.EndPoint.Y * (endPoint.Y - startPoint.Y)), colors, positions, AB.Shader.TileMode.Clamp);
    paint.SetShader(fillShader);
  }

  public void Visit(RadialFill fill)
  {
    var colors = new int[fill.Stops.Count];
    var positions = new float[fill.Stops.Count];
    for (int i = 0; i < fill.Stops.Count; i++)
    {
      colors[i] = fill.Stops[i].Color.AsAndroidColor(opacity).ToArgb();
      positions[i] = (float)fill.Stops[i].Offset;
    }

    // Unlike the linear fills, the centre and radius are used as given and are not scaled to the
    // box.
    var fillShader = new AB.RadialGradient(
      (float)(fill.Center.X),
      (float)(fill.Center.Y),
      (float)(fill.Radius), colors, positions, AB.Shader.TileMode.Clamp);
    paint.SetShader(fillShader);
  }

  public void Visit(HatchFill hatchFill)
  {
    // One tile of the pattern is drawn into a bitmap that the shader repeats.
    var size = hatchFill.GetPatternSize();
    // The pattern size is truncated to whole pixels for the tile bitmap.
    var bitmap = AB.Bitmap.CreateBitmap((int)size.X, (int)size.Y, AB.Bitmap.Config.Argb8888);
    using (var canvas = new AB.Canvas(bitmap))
    using (var context = new DrawingContext(canvas))
      hatchFill.DrawPattern(context, true);
    paint.SetShader(new AB.BitmapShader(bitmap, AB.Shader.TileMode.Repeat, AB.Shader.TileMode.Repeat));
  }

  public void Visit(BitmapFill fill)
  {
    var bitmap = AB.BitmapFactory.DecodeByteArray(fill.ImageData.ImageStream, 0, fill.ImageData.ImageStream.Length);
    // An image that cannot be decoded leaves the paint as it was.
    if (bitmap == null)
      return;
    // The image is scaled to a unit square, moved by the fill's transform, then stretched over
    // the box from startPoint to endPoint.
    var size = endPoint - startPoint;
    // Example: a 200 by 100 image over the box from (10,10) to (110,60) is scaled to 1 by 1, then
    // to 100 by 50, then moved to (10,10), so each image pixel covers half a unit on each axis.
    var transform = AffineTransform.CreateScaleTransform(new Vector2D(1.0 / bitmap.Width, 1.0 / bitmap.Height)) * fill.Transform
      * AffineTransform.CreateScaleTransform(size) * AffineTransform.CreateTranslateTransform(startPoint);
    var shader = new AB.BitmapShader(bitmap, AB.Shader.TileMode.Repeat, AB.Shader.TileMode.Repeat);
    shader.SetLocalMatrix(transform.AsMatrix());
    paint.SetShader(shader);
  }

  public void Visit(SolidFill fill)
  {
    if (!FillPattern.IsFillTransparent(fill))
      paint.Color = fill.Color.AsAndroidColor(opacity);
    else
    {
      paint.Color = Android.Graphics.Color.Transparent;
    }
  }
}
}
