/*
 * A rotate adorner for hitch elements. While the hitch reports IsHooked, it hands out the hooked
 * rotate operation; otherwise it falls back to the base rotate operation.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    public class FloorPlanHitchHookedRotateAdorner : RotateAdorner
    {
        /// <summary>
        /// Typed reference to the same element passed to the base, so IsHooked can be read without
        /// a cast.
        /// </summary>
        private FloorPlanHitch hitch;

        public FloorPlanHitchHookedRotateAdorner(IContainer container, FloorPlanHitch element, IMoveBehaviour moveBehaviour = null)
            : base(container, element, moveBehaviour)
        {
            hitch = element;
        }

        #region Overrides of ContainerAdorner

        protected override OperationHandle CreateOperation()
        {
            if (hitch.IsHooked)
            {
                return new FloorPlanHitchHookedRotateOperation(Container, MoveBehaviour, hitch);
            }
            return base.CreateOperation();
        }
        #endregion
    }
}
