/*
 * Timeline action with no settings beyond the inherited Timeline; only its type and display name
 * set it apart.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.PlayTimelineAction")]
    public class PlayTimelineAction : TimelineAction
    {
        public override string DisplayName
        {
            get { return "Play timeline"; }
        }

        /// <summary>
        /// Double dispatch: picks the visitor method for PlayTimelineAction.
        /// </summary>
        public override void Visit(IElementActionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
