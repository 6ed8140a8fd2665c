using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Belrelio
{
	/// <summary>
	/// Base class for an Innovative Views presenter that renders data in sub-UIElements, 
	/// permits animations, and invalidates when dependency properties within the data change.
	/// Performs its own UI reconciliation algorithm, so viewstate support etc. will work correctly.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public abstract class CollectionPresenterBase : GeneratedPresenterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CollectionPresenterBase"/> class.
		/// </summary>
		protected CollectionPresenterBase()
		{
		}

		/// <summary>
		/// Subscribes the specified source.
		/// </summary>
		/// <param name="source">The source.</param>
		protected override void Subscribe(object source)
		{
			// Only sources raising CollectionChanged are observed; any other source is drawn once
			// and then left alone.
			INotifyCollectionChanged notifyCollectionChanged
				= source as INotifyCollectionChanged;
			if (notifyCollectionChanged != null)
			{
				notifyCollectionChanged.CollectionChanged
					+= this.source_CollectionChanged;
			}
		}

		/// <summary>
		/// Handles the CollectionChanged event of the source control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">
		/// The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.
		/// </param>
		[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters",
			MessageId = "e")]
		[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters",
			MessageId = "sender")]
		private void source_CollectionChanged(object sender,
			NotifyCollectionChangedEventArgs e)
		{
			// Any kind of change, whether add, remove, replace or reset, triggers a full
			// reconciliation.
			this.Invalidate();
		}

		/// <summary>
		/// Unsubscribes the specified source.
		/// </summary>
		/// <param name="source">The source.</param>
		protected override void Unsubscribe(object source)
		{
			// Must use the same handler instance as Subscribe so the -= removes it.
			INotifyCollectionChanged notifyCollectionChanged
				= source as INotifyCollectionChanged;
			if (notifyCollectionChanged != null)
			{
				notifyCollectionChanged.CollectionChanged
					-= this.source_CollectionChanged;
			}
		}

		/// <summary>
		/// Casts the source to IList.
		/// </summary>
		/// <returns>
		/// The contents of the source value cast to an IList.
		/// </returns>
		protected override IList CreateList()
		{
			// Sources that do not implement IList give null, which makes the base class clear all
			// children.
			return this.Source as IList;
		}
	}
}
