/*
 * Key under which the paint manager stores a fill paint: the pattern, the box its gradient maps
 * onto, and the opacity in force.
 */
namespace Belrelio.Drawing.Skia
{
	public class SkiaFill
	{
		public SkiaFill (FillPattern fill, Vector2D startPoint, Vector2D endPoint, double opacity)
		{
			Fill = fill;
			StartPoint = startPoint;
			EndPoint = endPoint;
			Opacity = opacity;
		}

		public FillPattern Fill { get; }
		public Vector2D StartPoint { get; }
		public Vector2D EndPoint { get; }
		public double Opacity { get; }


		public override bool Equals(object obj)
		{
			SkiaFill skiaFill = obj as SkiaFill;
			if (skiaFill == null)
			{
				return false;
			}
			// Two fills match only when all four parts are equal. The hash multiplies those same
			// parts, so matching fills hash alike.
			return skiaFill.Fill == Fill && StartPoint == skiaFill.StartPoint && EndPoint == skiaFill.EndPoint && Opacity == skiaFill.Opacity;
		}
		public override int GetHashCode ()
		{
			return Fill.GetHashCode() * StartPoint.GetHashCode() * EndPoint.GetHashCode() * Opacity.GetHashCode();
		}
	}
}
