/*
 * A smart tag item that passes itself to a visitor, selecting the Visit overload for this sealed
 * type.
 */
using Belrelio;

namespace Belrelio.Drawing
{
	public sealed class SmartTagSeparatorItem : SmartTagItem
	{
		public override void Visit(ISmartTagVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
