/*
 * Plain group that adds visitor dispatch and exposes its children through IEnsemble, with the
 * count and index access read straight from Elements.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using CG = System.ComponentModel;

namespace Belrelio.Animations
{
	[StoredClass("Animations.Group")]
	public sealed class Group : GroupBase, IEnsemble
	{
		public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
		{
			return visitor.Visit(this, arg);
		}

		int IEnsemble.ElementCount
		{
			get
			{
				return this.Elements.Count;
			}
		}

		object IEnsemble.GetElement(int index)
		{
			return this.Elements[index];
		}
	}
}
