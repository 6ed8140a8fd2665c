/*
 * Timeline action with no settings beyond the inherited Timeline; only its type and display name
 * set it apart.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.StartTimelineAction")]
    public class StartTimelineAction : TimelineAction
    {
        public override string DisplayName
        {
            get { return "Start timeline"; }
        }

        /// <summary>
        /// Double dispatch: picks the visitor method for StartTimelineAction.
        /// </summary>
        public override void Visit(IElementActionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
