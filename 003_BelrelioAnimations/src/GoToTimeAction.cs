/*
 * Timeline action that holds a target time. The time starts at 0 and is stored with the action.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.GoToTimeAction")]
    public class GoToTimeAction : TimelineAction
    {
        int time;

        [StoredProperty]
        public int Time
        {
            get { return time; }
            set { this.SetProperty(ref this.time, value, InvalidateMode.None, nameof(Time)); }
        }

        public override string DisplayName
        {
            get { return "Go to time"; }
        }

        /// <summary>
        /// Calls the visitor overload for GoToTimeAction; the visitor reads Time and the inherited
        /// Timeline.
        /// </summary>
        public override void Visit(IElementActionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
