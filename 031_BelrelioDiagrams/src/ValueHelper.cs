using System;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Constant values shared by the shapes' geometry.
	/// </summary>
	public static class ValueHelper
	{
		/// <summary>
		/// 90 degrees in radians.
		/// </summary>
		public const double Degree90InRadians = Math.PI / 2;
	}
}
