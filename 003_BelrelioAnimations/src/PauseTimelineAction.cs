/*
 * Timeline action with no settings beyond the inherited Timeline; only its type and display name
 * set it apart.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.PauseTimelineAction")]
    public class PauseTimelineAction : TimelineAction
    {
        public override string DisplayName
        {
            get { return "Pause timeline"; }
        }

        /// <summary>
        /// Double dispatch: picks the visitor method for PauseTimelineAction.
        /// </summary>
        public override void Visit(IElementActionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
