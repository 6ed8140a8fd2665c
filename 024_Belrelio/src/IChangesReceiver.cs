using System.Collections;

namespace Belrelio
{
	/// <summary>
	/// Receives the ChangesNotification instances that Automated objects send up their owners.
	/// </summary>
	public interface IChangesReceiver
	{
		void NotifyPropertyChanged(Automated target, AutomatedPropertyKey property, object newValue, object oldValue);
		void NotifyElementAdded(IList collection, object element, int index);
		void NotifyElementRemoved(IList collection, object element, int index);
	}
}
