/*
 * Keeps the bitmaps that a recorded Picture draws so they live as long as the picture, and
 * recycles each non-null one when the picture is disposed.
 */
using System.Collections.Generic;
using Android.Graphics;

namespace Belrelio.Drawing
{
  public class MPicture : Android.Graphics.Picture
  {
    public List<Bitmap> Bitmaps = new List<Bitmap>();

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // An image that failed to decode left a null entry.
        foreach (var b in this.Bitmaps)
        {
          if (b == null)
            continue;
          b.Recycle();
          b.Dispose();
        }
        this.Bitmaps.Clear();
        this.Bitmaps = null;
      }
      base.Dispose(disposing);
    }
  }
}
