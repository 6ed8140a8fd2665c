// Stand-in for SkiaSharp.Views.Desktop.SKPaintSurfaceEventArgs (SkiaSharp.Views.WPF package, not served).
using System;

namespace SkiaSharp.Views.Desktop
{
	/// <summary>
	/// SkiaSharp's own class also has a RawInfo property, which this stub leaves out; here only
	/// Surface and Info are kept.
	/// </summary>
	public class SKPaintSurfaceEventArgs : EventArgs
	{
		public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
		{
			Surface = surface;
			Info = info;
		}

		public SKSurface Surface { get; }

		public SKImageInfo Info { get; }
	}
}
