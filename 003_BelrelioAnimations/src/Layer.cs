/*
 * Separable container with visitor dispatch whose MoveCore does nothing, so moving a layer leaves
 * its children in place and only the pivot update in Element.Move applies.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
	[StoredClass("Animations.Layer")]
	public class Layer : CompositeElement, ILayer
	{

		public override bool Inseparable
		{
			get
			{
				return false;
			}
		}

		public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
		{
			return visitor.Visit(this, arg);
		}

		public override void MoveCore(Vector2D delta, Vector2D localDelta)
		{
		}
	}
}
