using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents the move behaviour for the <see cref="FreeHand"/>.
    /// </summary>
    [MoveBehaviour(typeof(FreeHand))]
    public class FreeHandMoveBehviour : MoveBehaviour<FreeHand>
    {
        /// <inheritdoc/>
        public override void StartTransform()
        {
            // Takes a snapshot of the points before the move starts; repeated calls do nothing.
            base.StartTransform();
            (Container.Resolve<ITransformer>(Element) as FreeHandTransformer).Initialize();
        }
        
    }
}
