/*
 * Immutable value pairing a zoom mode with a scale factor. The scale-only constructor sets
 * ZoomMode.Scale and the mode-only constructor defaults the scale to 1.0. Two zooms are equal only
 * when both fields match exactly.
 */
using Belrelio;
using Belrelio.Collections;

namespace Belrelio.Drawing
{
	public struct Zoom
	{
		private double scale;
		private ZoomMode mode;

		public Zoom(double scale)
		{
			this.scale = scale;
			this.mode = ZoomMode.Scale;
		}

		public Zoom(ZoomMode mode)
		{
			scale = 1.0;
			this.mode = mode;
		}

		public Zoom(ZoomMode mode, double scale)
		{
			this.scale = scale;
			this.mode = mode;
		}

		public double Scale
		{
			get
			{
				return scale;
			}
		}

		public ZoomMode Mode
		{
			get
			{
				return mode;
			}
		}

		public override bool Equals(object obj)
		{
			if (obj is Zoom)
			{
				Zoom other = (Zoom)obj;
				return scale == other.scale && mode == other.mode;
			}
			else
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return 0;
		}
	}
}
