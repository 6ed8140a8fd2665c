/*
 * Maps zoom factors to a logarithmic scale and back, snapping results near 1 to exactly 1.
 */
using Belrelio;
using System;

namespace Belrelio.Diagrams
{
	public class ZoomConverter : ValueConverter<double, double>
	{
		public override double Convert(double value)
		{
			return Math.Log(value);
		}

		public override double ConvertBack(double value)
		{
			var v = Math.Exp(value);
			// For example, 0.03 gives about 1.03, which becomes 1.
			if (Math.Abs(v - 1) < 0.05)
				v = 1;
			return v;
		}
	}
}
