// Stand-in for SkiaSharp.Views.Blazor's SKPaintGLSurfaceEventArgs (no registry serves that package): the surface
// that an SKGLView frame paints on.
using System;

namespace SkiaSharp.Views.Blazor
{
    public class SKPaintGLSurfaceEventArgs : EventArgs
    {
        public SKPaintGLSurfaceEventArgs(SKSurface surface)
        {
            Surface = surface;
        }

        public SKSurface Surface { get; }
    }
}
