/*
 * An immutable zoom setting that pairs a mode with a scale; the mode-only constructor uses a scale
 * of 1.
 */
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
			this.scale = 1;
			this.mode = mode;
		}

		public Zoom(ZoomMode mode, double scale)
		{
			this.scale = scale;
			this.mode = mode;
		}

		public double Scale
		{
			get { return scale; }
		}

		public ZoomMode Mode
		{
			get { return mode; }
		}

		public override bool Equals(object obj)
		{
			if (obj is Zoom)
			{
				Zoom zoom = (Zoom) obj;
				return scale == zoom.scale && mode == zoom.mode;
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Returns 0 for every value, which satisfies Equals because equal zooms always hash
			// alike.
			return 0;
		}
	}
}
