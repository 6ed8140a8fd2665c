/*
 * Maps a zoom factor to its natural log and back; write-backs within 0.05 of 1 snap to exactly 1.
 */
using System;

namespace Belrelio
{
	public class ZoomConverter : ValueConverter<double, double>
	{
		public override double Convert(double value)
		{
			return Math.Log(value);
		}

		public override double ConvertBack(double value)
		{
			var result = Math.Exp(value);
			if (Math.Abs(result - 1) < 0.05)
			{
				result = 1;
			}
			return result;
		}
	}
}
