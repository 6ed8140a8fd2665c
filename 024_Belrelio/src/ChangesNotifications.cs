using System;
using System.Collections;
using System.Linq;
using Belrelio.Dispatch;

namespace Belrelio
{
	/// <summary>
	/// Represents a notification that informs receiving implementations that something has been changed.
	/// </summary>
	public abstract class ChangesNotification : AutomatedNotification<IChangesReceiver>
	{
		
	}
	
    /// <summary>
    /// Represents a notification that informs about properties of Automated objects that have been changed.
    /// </summary>
	public class PropertyChangedNotification : ChangesNotification
	{
		/// <summary>
		/// Both values are captured at the time of the change so receivers can compare or undo.
		/// </summary>
		public PropertyChangedNotification(Automated source, AutomatedPropertyKey property, object newValue, object oldValue)
		{
			Source = source;
			Property = property;
			NewValue = newValue;
			OldValue = oldValue;
		}
		
		public Automated Source { get; private set; }
		
		public AutomatedPropertyKey Property { get; private set; }
		
		public object NewValue { get; private set; }
		
		public object OldValue { get; private set; }
		
		protected override void ReceiveOverride(IChangesReceiver receiver)
		{
			receiver.NotifyPropertyChanged(Source, Property, NewValue, OldValue);
		}
	}
	
    /// <summary>
    /// Represents a notification that informs about some collection that has been changed.
    /// </summary>
	public abstract class CollectionChangedNotification : ChangesNotification
	{
		/// <summary>
		/// Index is the position in the collection where the element was added or removed.
		/// </summary>
		public CollectionChangedNotification(IList collection, object element, int index)
		{
			Collection = collection;
			Element = element;
			Index = index;
		}
		
		public IList Collection { get; private set; }
		
		public object Element { get; private set; }
		
		public int Index { get; private set; }
	}

    /// <summary>
    /// Represents a notification that informs about elements that have been added to some collection.
    /// </summary>
	public class CollectionElementAddedNotification : CollectionChangedNotification
	{
		public CollectionElementAddedNotification(IList collection, object element, int index) 
			: base(collection, element, index)
		{
			
		}
		
		protected override void ReceiveOverride(IChangesReceiver receiver)
		{
			receiver.NotifyElementAdded(Collection, Element, Index);
		}
	}
	
    /// <summary>
    /// Represents a notification that informs about elements that have been removed from some collection.
    /// </summary>
	public class CollectionElementRemovedNotification : CollectionChangedNotification
	{
		public CollectionElementRemovedNotification(IList collection, object element, int index)
			: base(collection, element, index)
		{
			
		}
		
		protected override void ReceiveOverride(IChangesReceiver receiver)
		{
			receiver.NotifyElementRemoved(Collection, Element, Index);
		}
	}
}
