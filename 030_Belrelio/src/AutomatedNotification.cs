namespace Belrelio
{
	/// <summary>
	/// Specifies the base implementation for notifications that are extended dynamically and handled by dynamic receivers.
	/// </summary>
	/// <typeparam name="TReceiver">
	/// Specifies the type of the receiver this notification is designed for.
	/// </typeparam>
	public abstract class AutomatedNotification<TReceiver> : AutomatedNotification
		where TReceiver : class
	{
		/// <summary>
		/// Receive the notification in the supplied receiver. If the receiver is not of the type specified by this notification - the invocation is a no-operation.
		/// </summary>
		/// <param name="receiver">
		/// The receiver for the notification.
		/// </param>
		public sealed override void Receive(object receiver)
		{
			// The as-cast yields null both for a null receiver and for one of another type, so
			// both cases fall through without calling the handler.
			TReceiver r = receiver as TReceiver;
			if (r != null)
			{
				// Only receivers assignable to TReceiver reach the typed handler; the base
				// implementation does nothing, so derived notifications must override it.
				this.ReceiveOverride(r);
			}
		}

		/// <summary>
		/// When overridden in derived class - handles the notification.
		/// </summary>
		/// <param name="receiver">
		/// The receiver for the notification.
		/// </param>
		protected virtual void ReceiveOverride(TReceiver receiver)
		{
		}
	}
}
