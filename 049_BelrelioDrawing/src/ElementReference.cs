/*
 * Wraps a reference to an owning drawing element, exposed read-only through Owner.
 */
namespace Belrelio.Drawing
{
	public struct ElementReference
	{
		private IDrawingElement owner;

		public ElementReference(IDrawingElement owner)
		{
			this.owner = owner;
		}

		public IDrawingElement Owner
		{
			get { return owner; }
		}
	}
}
