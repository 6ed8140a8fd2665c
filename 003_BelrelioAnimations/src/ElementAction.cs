/*
 * Abstract base for actions attached to element events. Each subclass supplies a display name and
 * passes itself to the matching overload of a visitor through Visit. ActionTypes offers one
 * instance of each of the nine concrete action kinds as a read-only list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrelio.Animations
{
    public abstract class ElementAction: CoreObject
    {
        private static ReadOnlyCollection<ElementAction> actionTypes;

        public abstract string DisplayName { get; }

        public static IReadOnlyList<ElementAction> ActionTypes
        {
            get {
                // Built on first read and reused afterwards. The list holds single shared
                // instances, so any change to their properties is seen by every caller that reads
                // ActionTypes.
                return actionTypes ??
                       (actionTypes =
                           new ReadOnlyCollection<ElementAction>(new ElementAction[]
                           {
                               new StartTimelineAction(),
                               new PauseTimelineAction(),
                               new ResumeTimelineAction(),
                               new PlayTimelineAction(),
                               new ReverseTimelineAction(),
                               new GoToTimeAction(),
                               new GoToSceneAction(),
                               new GoToUrlAction(), 
                               new ExecuteJScriptAction()
                           }));
            }
        }

        /// <summary>
        /// Subclasses call visitor.Visit(this) so that overload resolution picks the visitor method
        /// for their own type.
        /// </summary>
        public abstract void Visit(IElementActionVisitor visitor);
    }
}
