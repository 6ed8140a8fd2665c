/*
 * When a move of a freehand element starts, the element's FreeHandTransformer is initialised, so a
 * point snapshot exists before the points change.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[MoveBehaviour(typeof(FreeHand))]
	public class FreeHandMoveBehviour:MoveBehaviour<FreeHand>
	{
		public override void StartTransform()
		{
			base.StartTransform();
			var transformer = Container.Resolve<ITransformer>(Element) as FreeHandTransformer;
			transformer.Initialize();
		}
	}
}
