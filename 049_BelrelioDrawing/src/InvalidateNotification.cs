/*
 * Carries an invalidated drawing element and an InvalidateMode flags value to each
 * IInvalidateNotificationReceiver through OnInvalidate.
 */
namespace Belrelio.Drawing
{
    public class InvalidateNotification : AutomatedNotification<IInvalidateNotificationReceiver>
    {
        public InvalidateNotification(IDrawingElement element, InvalidateMode mode)
        {
            this.Element = element;
            this.Mode = mode;
        }
        public IDrawingElement Element { get; private set; }

        public InvalidateMode Mode { get; private set; }

        /// <summary>
        /// Mode can combine Visuals and BoundingBox, so both properties may be true at once.
        /// </summary>
        public bool VisualsInvalidated => (Mode & InvalidateMode.Visuals) == InvalidateMode.Visuals;

        public bool BoundingBoxInvalidated => (Mode & InvalidateMode.BoundingBox) == InvalidateMode.BoundingBox;

        protected override void ReceiveOverride(IInvalidateNotificationReceiver receiver)
        {
            receiver.OnInvalidate(this);
        }
    }
}
