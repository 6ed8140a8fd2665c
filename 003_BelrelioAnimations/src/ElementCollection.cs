/*
 * Element collection bound to an owning object, with no behaviour beyond its base.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
	public class ElementCollection : DrawingElementCoreCollection<Element>
	{
		public ElementCollection(CoreObject owner) : base(owner)
		{
		}
	}
}
