/*
 * Holds FreeHandPoint items in an AutomatedImmutableCollection tied to the owner given at
 * construction.
 */
using Belrelio;

namespace Belrelio.Diagrams {
	public class FreeHandPointCollection : AutomatedImmutableCollection<FreeHandPoint> {
		public FreeHandPointCollection(Automated owner) : base(owner) { }

	}
}
