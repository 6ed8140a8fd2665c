/*
 * Base for timeline handles: AnimationService is resolved once at construction, and ViewModel
 * casts its view model on every read, yielding null for any other kind.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public abstract class TimelineAdorner : OperationPointAdorner
    {
        public TimelineAdorner(IContainer container)
            : base(container)
        {
            this.AnimationService = Container.Resolve<AnimationService>();
        }

        private AnimationService AnimationService { get; }

        public TimelineDrawingViewModel ViewModel => this.AnimationService.ViewModel as TimelineDrawingViewModel;
    }
}
