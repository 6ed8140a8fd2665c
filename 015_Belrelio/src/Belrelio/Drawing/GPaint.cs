/*
 * Wraps an Android Paint and recycles these wrappers through a static pool. NewPaint pops a pooled
 * instance and resets it to the defaults of a shared anti-aliased Paint, or creates a new one when
 * the pool is empty. Dispose pushes the instance back onto the pool instead of releasing it, so a
 * paint belongs in a using block and should not be touched after disposal. The other members pass
 * straight through to the wrapped Paint.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
using global::Android.Graphics;
using AB = global::Android.Graphics;

public class GPaint : IDisposable
{
  /// <summary>
  /// Holds disposed wrappers waiting for reuse; the last one returned is the first one reused.
  /// </summary>
  private static Stack<GPaint> paints = new Stack<GPaint>();
  /// <summary>
  /// Never changed here; its values are the defaults that InitPaint copies.
  /// </summary>
  private static AB.Paint cleanPaint = new AB.Paint(PaintFlags.AntiAlias);

  public static GPaint NewPaint()
  {
    if (paints.Count == 0)
      return new GPaint();
    else
    {
      var p = paints.Pop();
      p.InitPaint();
      return p;
    }
  }

  public void Dispose()
  {
    paints.Push(this);
  }

  private GPaint()
  {
    // The wrapped Paint is created once per wrapper and reused every time the wrapper is lent out
    // again from the pool.
    this.Paint = GetNewPaint();
    this.InitPaint();    
  }

  /// <summary>
  /// Only the properties listed here are reset; TextAlign, LinearText and Hinting keep whatever the
  /// previous user of the pooled paint set.
  /// </summary>
  private void InitPaint()
  {
    this.SetShader(GPaint.cleanPaint.Shader);
    this.SetPathEffect(GPaint.cleanPaint.PathEffect);
    this.SetStyle(GPaint.cleanPaint.GetStyle());
    this.SetTypeface(GPaint.cleanPaint.Typeface);
    this.StrokeCap = GPaint.cleanPaint.StrokeCap;
    this.StrokeWidth = GPaint.cleanPaint.StrokeWidth;
    this.Color = GPaint.cleanPaint.Color;
    this.Alpha = GPaint.cleanPaint.Alpha;
    this.TextSize = GPaint.cleanPaint.TextSize;
  }

  public void SetPathEffect(PathEffect pathEffect)
  {
    Paint.SetPathEffect(pathEffect);
  }

  public Paint Paint { get; private set; }

  static Paint GetNewPaint()
  {
    return new Paint(PaintFlags.AntiAlias);
  }

  public Android.Graphics.Color Color
  {
    get
    {
      return Paint.Color; 
    }
    set
    {
      Paint.Color = value;
    }
  }

  public Paint.FontMetricsInt GetFontMetricsInt()
  {
    return Paint.GetFontMetricsInt();
  }

  public float MeasureText(string text)
  {
    return Paint.MeasureText(text);
  }

  public Paint.Align TextAlign
  {
    get
    {
      return Paint.TextAlign;
    }
    set
    {
      Paint.TextAlign = value;
    }
  }

  public void SetStyle(Paint.Style style)
  {
    Paint.SetStyle(style);
  }

  public Paint.Cap StrokeCap
  {
    get
    {
      return Paint.StrokeCap;
    }
    set
    {
      Paint.StrokeCap = value;
    }
  }

  public float StrokeWidth
  {
    get
    {
      return Paint.StrokeWidth;
    }
    set
    {
      Paint.StrokeWidth = value;
    }
  }

  public Paint.FontMetrics GetFontMetrics()
  {
    return Paint.GetFontMetrics();
  }

  public int GetTextWidths(string line, float[] ws)
  {
    return Paint.GetTextWidths(line, ws);
  }

  public int Alpha
  {
    get
    {
      return Paint.Alpha;
    }
    set
    {
      Paint.Alpha = value;
    }
  }

  public float TextSize
  {
    get
    {
      return Paint.TextSize;
    }
    set
    {
      Paint.TextSize = value;
    }
  }

  public void SetShader(Shader shader)
  {
    Paint.SetShader(shader);
  }

  public void SetTypeface(Typeface typeface)
  {
    Paint.SetTypeface(typeface);
  }

  public bool LinearText
  {
    get
    {
      return Paint.LinearText;
    }
    set
    {
      Paint.LinearText = value;
    }
  }

  public PaintHinting Hinting 
  { 
    get 
    { 
      return Paint.Hinting; 
    } 
    set 
    { 
      Paint.Hinting = value; 
    }
  }
}
}
