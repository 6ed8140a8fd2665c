/*
 * Extension helpers that convert Vector2D to and from System.Drawing points and scale
 * density-independent pixel counts to device pixels using the system display density.
 */
using System.Drawing;

namespace Belrelio
{
	public static class AndroidConvert
	{
		public static PointF AsPointF(this Vector2D vector)
		{
			return new PointF ((float)vector.X, (float)vector.Y);
		}

		public static Point AsPoint(this Vector2D vector)
		{
			return new Point ((int)vector.X, (int)vector.Y);
		}

		/// <summary>
		/// The product is truncated, not rounded: 3 dp at density 1.5 gives 4.5, which becomes 4
		/// pixels.
		/// </summary>
		public static int Dp(this int dp)
		{
			return (int)((float)dp * Android.Content.Res.Resources.System.DisplayMetrics.Density);
		}

		public static int Dp(this double dp)
		{
			return (int)(dp * Android.Content.Res.Resources.System.DisplayMetrics.Density);
		}

		public static Vector2D AsVector2D(this System.Drawing.Point point)
		{
			return new Vector2D ((double)point.X, (double)point.Y);
		}

		public static double DpSize
		{
			get
			{
				return Android.Content.Res.Resources.System.DisplayMetrics.Density;
			}
		}
	}
}
