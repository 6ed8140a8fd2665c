using System;
using System.Collections;
using System.Collections.Generic;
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
	public abstract class GeneratedPresenterBase : Canvas
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GeneratedPresenterBase"/> class.
		/// </summary>
		public GeneratedPresenterBase()
		{
			// Subscription to the source is tied to Loaded/Unloaded so an unloaded presenter holds
			// no handler on the source.
			this.Loaded += this.CollectionPresenterBase_Loaded;
			this.Unloaded += this.CollectionPresenterBase_Unloaded;
		}

		/// <summary>
		/// Updates the UI in a Silverlight environment when the presentation changes.
		/// </summary>
		protected void Invalidate()
		{
			UpdateVisuals();
		}

		/// <summary>
		/// GeneratedPresenterBase Unloaded Handler.
		/// </summary>
		/// <param name="sender">Unused parameter.</param>
		/// <param name="e">Unused parameter.</param>
		[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", 
			MessageId = "e")]
		[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", 
			MessageId = "sender")]
		private void CollectionPresenterBase_Unloaded(object sender, 
			RoutedEventArgs e)
		{
			// Unsubscribing here lets the source stop referencing this control once it leaves the
			// tree.
			this.Unsubscribe(this.Source);
			this.isLoaded = false;
		}

		
		/// <summary>
		/// GeneratedPresenterBase Loaded Handler.
		/// </summary>
		/// <param name="sender">Unused parameter.</param>
		/// <param name="e">Unused parameter.</param>
		[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", 
			MessageId = "e")]
		[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", 
			MessageId = "sender")]
		private void CollectionPresenterBase_Loaded(object sender, RoutedEventArgs e)
		{
			this.isLoaded = true;
			// Subscribe before rebuilding so changes made from here on also refresh the children.
			this.Subscribe(this.Source);
			this.UpdateVisuals();
		}

		/// <summary>
		/// Gets or sets the Source property. This dependency property 
		/// indicates the data that is presented.
		/// </summary>
		public object Source
		{
			get { return this.GetValue(SourceProperty); }
			set { this.SetValue(SourceProperty, value); }
		}

		/// <summary>
		/// Handles changes to the Source property.
		/// </summary>
		/// <param name="d">
		/// The <see cref="DependencyObject"/> on which
		/// the property has changed value.
		/// </param>
		/// <param name="e">
		/// Event data that is issued by any event that
		/// tracks changes to the effective value of this property.
		/// </param>
		private static void OnSourceChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			// The property is registered on this type, so d is expected to be a
			// GeneratedPresenterBase here.
			GeneratedPresenterBase target = d as GeneratedPresenterBase;
			target.OnSourceChanged(e.NewValue, e.OldValue);
		}

		/// <summary>
		/// Handles changes to the Source property.
		/// </summary>
		/// <param name="oldValue">
		/// The old value of the Source property.
		/// </param>
		/// <param name="newValue">
		/// The new value of the Source property.
		/// </param>
		protected virtual void OnSourceChanged(
			object newValue, object oldValue)
		{
			// While unloaded nothing is subscribed, so the swap is skipped; Loaded subscribes to
			// the current Source later.
			if (this.isLoaded)
			{
				this.Unsubscribe(oldValue);
				this.Subscribe(newValue);
			}
			// Children are rebuilt even when unloaded, so they match the new Source at once.
			this.Invalidate();
		}

		/// <summary>
		/// The <see cref="Source"/> dependency property's name.
		/// </summary>
		public static readonly DependencyProperty SourceProperty =
			DependencyProperty.Register(
				"Source",
				typeof(object),
				typeof(GeneratedPresenterBase),
				new PropertyMetadata(OnSourceChanged));

		/// <summary>
		/// Updates the visuals.
		/// </summary>
		private void UpdateVisuals()
		{
			// Reconciles Children with the list: each child's Tag holds its data item, children
			// whose item is still present are kept, new items get new children, and the rest are
			// removed.
			var @this = this;
			IList list = this.CreateList();
			if (list != null)
			{
				var updated = new List<object>();
				var removed = new List<FrameworkElement>();

				// Removals are collected first because Children cannot be changed while it is
				// being enumerated.
				foreach (FrameworkElement ui in @this.Children)
				{
					object data = ui.Tag;
					if (list.Contains(data))
					{
						updated.Add(data);
						// Z-order follows list position; with items A, B, C, item C gets ZIndex 2
						// and is drawn on top.
						Canvas.SetZIndex(ui, list.IndexOf(data));
					}
					else
					{
						removed.Add(ui);
					}
				}

				foreach (object o in list)
				{
					// Matching uses Contains and IndexOf, so equal or duplicate items share one
					// child and one index.
					if (!updated.Contains(o))
					{
						// The subclass builds the visual; the Tag links it back to its item for
						// the next pass.
						FrameworkElement ui = this.CreateUIElement(o);
						ui.Tag = o;
						@this.Children.Add(ui);

						Canvas.SetZIndex(ui, list.IndexOf(o));
					}
				}

				foreach (FrameworkElement ui in removed)
				{
					@this.Children.Remove(ui);
				}
			}
			else
			{
				// A Source that is null or not a list clears every child.
				@this.Children.Clear();
			}
		}

		/// <summary>
		/// Subscribes to onto the source object for property changes.
		/// </summary>
		/// <param name="source">The source.</param>
		protected abstract void Subscribe(object source);
		
		/// <summary>
		/// Unsubscribes to onto the source object for property changes.
		/// </summary>
		/// <param name="source">
		/// The source.
		/// </param>
		protected abstract void Unsubscribe(object source);
		
		/// <summary>
		/// Called when the presenter is required to create a ui representation
		/// of the source element.
		/// </summary>
		/// <param name="sourceElement">
		/// Source element.
		/// </param>
		/// <returns>
		/// Ui elements representing the source data.
		/// </returns>
		protected abstract FrameworkElement CreateUIElement(
			object sourceElement);
		
		/// <summary>
		/// Creates a list of items.
		/// </summary>
		/// <returns>
		/// A list.
		/// </returns>
		protected abstract IList CreateList();
		
		/// <summary>
		/// Indicates whether the presenter is loaded.
		/// </summary>
		private bool isLoaded;
	}
}
