/*
 * Gives an ImmutableCollection of GradientFillStop its own type name and adds no members.
 */
using System.Windows.Media;

namespace Belrelio.Drawing
{
	public class GradientFillStopCollection: ImmutableCollection<GradientFillStop>
	{
	}
}
