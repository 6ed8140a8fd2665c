/*
 * Before a free-hand element is moved, starts its transformer's point tracking, which Initialize
 * performs only once per transformer.
 */
namespace Belrelio.Diagrams
{
    using Belrelio.Drawing;

    [MoveBehaviour(typeof(FreeHand))]
    public class FreeHandMoveBehviour : MoveBehaviour<FreeHand>
    {
        public override void StartTransform()
        {
            base.StartTransform();
            (this.Container.Resolve<ITransformer>(this.Element) as FreeHandTransformer).Initialize();
        }

    }
}
