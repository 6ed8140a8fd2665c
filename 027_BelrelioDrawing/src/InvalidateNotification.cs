/*
 * Notification naming an invalidated element and what changed on it. Mode is a flag set, so
 * Visuals and BoundingBox can both be true, and delivery calls the receiver's OnInvalidate with
 * this instance.
 */
namespace Belrelio.Drawing
{
	public class InvalidateNotification: AutomatedNotification<IInvalidateNotificationReceiver>
	{
		public InvalidateNotification(IDrawingElement element, InvalidateMode mode)
		{
			Element = element;
			Mode = mode;
		}

		public IDrawingElement Element { get; private set; }
		public InvalidateMode Mode { get; private set; }
		public bool VisualsInvalidated { get { return (Mode & InvalidateMode.Visuals) == InvalidateMode.Visuals; } }
		public bool BoundingBoxInvalidated { get { return (Mode & InvalidateMode.BoundingBox) == InvalidateMode.BoundingBox; } }

		protected override void ReceiveOverride(IInvalidateNotificationReceiver receiver)
		{
			receiver.OnInvalidate(this);
		}
	}
}
