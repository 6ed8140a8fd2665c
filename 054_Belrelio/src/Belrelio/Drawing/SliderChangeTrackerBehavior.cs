/*
 * Brackets each drag of a slider's thumb with `BeginOperation` and `EndOperation` on a bound
 * `ChangeTracker`, so the whole drag is reported as one begin/end pair. Keyboard changes and
 * clicks on the track raise no drag events and are not bracketed.
 */
using Avalonia;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Xaml.Interactivity;

namespace Belrelio.Drawing
{
    public class SliderChangeTrackerBehavior : Behavior<global::Avalonia.Controls.Slider>
    {
        public static readonly StyledProperty<ChangeTracker> ChangeTrackerProperty =
            AvaloniaProperty.Register<SliderChangeTrackerBehavior, ChangeTracker>(nameof(ChangeTracker), defaultBindingMode: global::Avalonia.Data.BindingMode.OneWay);

        public ChangeTracker ChangeTracker
        {
            get => GetValue(ChangeTrackerProperty);
            set => SetValue(ChangeTrackerProperty, value);
        }

        protected override void OnAttached()
        {
            // Drag events are raised by the `Thumb` inside the slider's template and bubble up, so
            // the handler is registered on the slider with bubble routing.
            this.AssociatedObject?.AddHandler(Thumb.DragStartedEvent, Slider_DragStarted, RoutingStrategies.Direct | RoutingStrategies.Bubble);
            this.AssociatedObject?.AddHandler(Thumb.DragCompletedEvent, Slider_DragCompleted, RoutingStrategies.Direct | RoutingStrategies.Bubble);

            base.OnAttached();
        }
        protected override void OnDetaching()
        {
            this.AssociatedObject?.RemoveHandler(Thumb.DragStartedEvent, Slider_DragStarted);
            this.AssociatedObject?.RemoveHandler(Thumb.DragCompletedEvent, Slider_DragCompleted);

            base.OnDetaching();
        }

        private void Slider_DragStarted(object? sender, VectorEventArgs args)
        {
            // With no tracker bound, the drag passes unrecorded.
            this.ChangeTracker?.BeginOperation();
        }
        private void Slider_DragCompleted(object? sender, VectorEventArgs args)
        {
            this.ChangeTracker?.EndOperation();
        }
    }
}
