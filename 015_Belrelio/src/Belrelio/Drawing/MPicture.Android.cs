using System.Collections.Generic;
using Android.Graphics;

namespace Belrelio.Drawing
{
  public class MPicture : Android.Graphics.Picture
  {
    public List<Bitmap> Bitmaps = new List<Bitmap>();

    protected override void Dispose(bool disposing)
    {
      // The recorded picture owns these bitmaps; they are recycled only on an explicit dispose,
      // and the list is null afterwards.
      if (disposing)
      {
        foreach (var b in this.Bitmaps)
        {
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
