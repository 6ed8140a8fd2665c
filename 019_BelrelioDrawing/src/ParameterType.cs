/*
 * Lists the kinds of value a drawing parameter can hold.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	public enum ParameterType
	{
		Undefined,
		Number,
		Fraction,
		Percentage,
		ExtendedFraction,
		Distance,
		Angle
	}
}
