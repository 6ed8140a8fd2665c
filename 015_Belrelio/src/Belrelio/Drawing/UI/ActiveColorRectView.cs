/*
 * A colour swatch view with an optional draggable pointer. It draws Fill, and Fill2 over it when
 * Fill2 is not transparent. While Active, touches move Position, which is always clamped inside
 * the view, raise property-change notices and redraw the pointer rings at the new spot.
 */
using System;

using AB = Android.Graphics;

namespace Belrelio.Drawing.UI
{
public class ActiveColorRectView : Android.Widget.ColorRectView
{
  private Vector2D position;
  FillPattern fill2 = FillPattern.Transparent;

  public ActiveColorRectView(Android.Content.Context context, Android.Util.IAttributeSet attrs = null)
    : base(context, attrs)
  {    
    this.Position = new Vector2D();
    this.PointerSize = AndroidConvert.Dp(30);
  }

  public FillPattern Fill2
  {
    get
    {
      return this.fill2;
    }
    set
    {
      if (this.fill2 != value)
      {
        this.fill2 = value;
        this.Invalidate();
      }
    }
  }

  public Vector2D Position
  {
    get
    {
      return this.position;
    }
    set
    {
      // Every assignment, whether from a touch or from code, is clamped by CorrectPosition before
      // the comparison, so only real moves notify and redraw.
      var pos = this.CorrectPosition(value);
      if (this.position != pos)
      {
        this.position = pos;
        RaisePropertyChanged("Position");
        this.Invalidate();
      }
    }
  }

  protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
  {
    if (w != oldw || h != oldh)
      this.Position = this.CorrectPosition(this.Position);
    base.OnSizeChanged(w, h, oldw, oldh);
  }

  public int PointerSize { get; set; }

  public bool Active { get; set; }

  public bool OnlyHorizontal { get; set; }

  public override bool OnTouchEvent(Android.Views.MotionEvent e)
  {
    if (this.Active)
    {
      // BeginChange and EndChange bracket a drag, and the Position changes of that drag are raised
      // between them.
      switch (e.Action)
      {
        case Android.Views.MotionEventActions.Down:
          RaisePropertyChanged("BeginChange");
          break;
        case Android.Views.MotionEventActions.Up:
          RaisePropertyChanged("EndChange");
          break;
      }
      if (e.Action == Android.Views.MotionEventActions.Down ||
        e.Action == Android.Views.MotionEventActions.Move ||
        e.Action == Android.Views.MotionEventActions.Up)
      {
        this.Position = new Vector2D(e.GetX(), e.GetY());
        return true;
      }
    }
    // Touches are consumed even when the view is inactive, so they do not pass to the views behind
    // it.
    return true;
  }

  private Vector2D CorrectPosition(Vector2D pos)
  {
    // Example with a 200 by 41 view: (-5,100) becomes (0,41) after clamping, or (0,20) with
    // OnlyHorizontal, because Height / 2 is integer division.
    if (this.OnlyHorizontal)
      pos = new Vector2D(pos.X, this.Height / 2);
    double x = pos.X;
    double y = pos.Y;
    if (x < 0)
      x = 0;
    if (x > this.Width)
      x = this.Width;
    if (y < 0)
      y = 0;
    if (y > this.Height)
      y = this.Height;
    if (this.OnlyHorizontal)
      y = this.Height / 2;
    return new Vector2D(x, y);
  }

  protected override void OnDraw(AB.Canvas canvas)
  {
    using (var dc = new DrawingContext(canvas))
    {
      dc.DrawRectangle(new Vector2D(0, 0), new Vector2D(this.Width, this.Height), 0, this.Fill, Pen.Black);
      if (!FillPattern.IsFillTransparent(this.Fill2))
      {
        dc.DrawRectangle(new Vector2D(0, 0), new Vector2D(this.Width, this.Height), 0, this.Fill2, Pen.Black);
      }
      if (this.Active)
      {
        // The pointer is a white ring of PointerSize with a black ring two pixels smaller, both
        // drawn from the same top-left corner.
        dc.DrawEllipse(this.position - new Vector2D(this.PointerSize / 2, this.PointerSize / 2),
          new Vector2D(this.PointerSize, this.PointerSize),
          FillPattern.Transparent, new Pen(FillPattern.White, 1, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round));
        dc.DrawEllipse(this.position - new Vector2D(this.PointerSize / 2, this.PointerSize / 2),
          new Vector2D(this.PointerSize - 2, this.PointerSize - 2),
          FillPattern.Transparent, Pen.Black);
      }
    }
  }
}
}
