using System;
using Belrelio.Dispatch;

namespace Belrelio
{
	/// <summary>
	/// Provides background for notification system. The notification system expects inheritance of this class.
	/// </summary>
	public abstract class AutomatedNotification : EventArgs
	{
		public abstract void Receive(object receiver);
	}
	
	/// <summary>
	/// TReceiver defines the type of receiver that can handle this notification. If attempt is made to send the notification to unsupported receiver, nothing happens.
	/// </summary>
	public abstract class AutomatedNotification<TReceiver> : AutomatedNotification where TReceiver: class
	{
		public sealed override void Receive(object receiver)
		{
			// A receiver of any other type is silently skipped, so sending to a mixed set of
			// receivers never throws.
			TReceiver typedReceiver = receiver as TReceiver;
			if (typedReceiver != null)
				ReceiveOverride(typedReceiver);
		}
		
		/// <summary>
		/// Empty by default so a notification can be declared before it handles anything.
		/// </summary>
		protected virtual void ReceiveOverride(TReceiver receiver)
		{
			
		}
	}
}
