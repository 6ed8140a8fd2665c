/*
 * Abstract base for actions that target a SceneTimeline. The timeline is stored by reference and
 * starts as null.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public abstract class TimelineAction: ElementAction
    {
        private SceneTimeline timeline;

        [StoredProperty(PropertyStoreMode.Reference)]
        public SceneTimeline Timeline
        {
            get { return timeline; }
            set { this.SetProperty(ref this.timeline, value, InvalidateMode.None, nameof(Timeline)); }
        }

        /// <summary>
        /// Protected, so instances come only from the concrete timeline actions.
        /// </summary>
        protected TimelineAction()
        {
        }
    }
}
