/*
 * Shared base for separable groups. Moving a group calls Move on each child with the original,
 * unconverted delta, so each child converts it through its own transform.
 */
using CG = System.ComponentModel;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
	public abstract class GroupBase : CompositeElement, IGroup
	{

		public override void MoveCore(Vector2D delta, Vector2D localDelta)
		{
			foreach (Element elem in this.Elements)
			{
				elem.Move(delta);
			}
		}

		public override bool Inseparable
		{
			get
			{
				return false;
			}
		}
	}
}
