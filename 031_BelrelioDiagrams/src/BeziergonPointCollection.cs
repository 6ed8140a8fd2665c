/*
 * Collection of BeziergonPoint items, owned by the Automated object given at construction.
 */
using Belrelio;

namespace Belrelio.Diagrams
{
	public class BeziergonPointCollection : OwnedAutomatedCollection<BeziergonPoint>
	{
		public BeziergonPointCollection(Automated owner) : base(owner) { }
	}


}
