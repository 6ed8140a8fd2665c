/*
 * Timeline action with no settings beyond the inherited Timeline; only its type and display name
 * set it apart.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.ResumeTimelineAction")]
    public class ResumeTimelineAction : TimelineAction
    {
        public override string DisplayName
        {
            get { return "Resume timeline"; }
        }

        /// <summary>
        /// Double dispatch: picks the visitor method for ResumeTimelineAction.
        /// </summary>
        public override void Visit(IElementActionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
