/*
 * A Canvas that keeps one child element per item of a list supplied by a subclass, reusing
 * children by their Tag and placing each at its list index in z-order. A Source change or the
 * Loaded event rebuilds the children, and Invalidate lets a subclass force the same rebuild.
 * Subscription to the source happens only while the control is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections;

namespace Belrelio
{
	public abstract class GeneratedPresenterBase : Canvas
	{
		public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(object), typeof(GeneratedPresenterBase), new PropertyMetadata(null, OnSourceChanged));

		/// <summary>
		/// Before Loaded, a new Source is only recorded; Loaded then subscribes to it.
		/// </summary>
		private bool isLoaded;

		public GeneratedPresenterBase()
		{
			Loaded += CollectionPresenterBase_Loaded;
			Unloaded += CollectionPresenterBase_Unloaded;
		}

		protected void Invalidate()
		{
			UpdateVisuals();
		}

		protected abstract void Subscribe(object source);
		protected abstract void Unsubscribe(object source);

		private void CollectionPresenterBase_Unloaded(object sender, RoutedEventArgs e)
		{
			Unsubscribe(Source);
			isLoaded = false;
		}

		private void CollectionPresenterBase_Loaded(object sender, RoutedEventArgs e)
		{
			isLoaded = true;
			Subscribe(Source);
			UpdateVisuals();
		}

		public object Source
		{
			get { return GetValue(SourceProperty); }
			set { SetValue(SourceProperty, value); }
		}

		static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as GeneratedPresenterBase).OnSourceChanged(e.NewValue, e.OldValue);
		}

		protected virtual void OnSourceChanged(object newValue, object oldValue)
		{
			if (isLoaded)
			{
				Unsubscribe(oldValue);
				Subscribe(newValue);
			}
			Invalidate();
		}

		protected abstract FrameworkElement CreateUIElement(object sourceElement);
		protected abstract IList CreateList();

		/// <summary>
		/// Example: list [a, b, c] with children tagged b and x keeps b at z-index 1, creates a and
		/// c at 0 and 2, and removes x. Items match by Equals through Contains and IndexOf.
		/// </summary>
		void UpdateVisuals()
		{
			var element = this;
			var elementsList = CreateList();
			if (elementsList != null)
			{
				var oldItems = new List<object>();
				var unhandledControls = new List<FrameworkElement>();
				// Every child must be a FrameworkElement or this cast throws.
				foreach (FrameworkElement child in element.Children)
				{
					var item = child.Tag;
					if (elementsList.Contains(item))
					{
						oldItems.Add(item);
						Canvas.SetZIndex(child, elementsList.IndexOf(item));
					}
					else
					{
						unhandledControls.Add(child);
					}
				}

				foreach (var item in elementsList)
				{
					if (!oldItems.Contains(item))
					{
						var adorner = CreateUIElement(item);
						adorner.Tag = item;
						element.Children.Add(adorner);
						Canvas.SetZIndex(adorner, elementsList.IndexOf(item));
					}
				}
				// Removal waits until after enumeration, since changing Children while iterating
				// it throws.
				foreach (var child in unhandledControls)
				{
					element.Children.Remove(child);
				}
			}
			else
			{
				// A null list removes all children.
				element.Children.Clear();
			}
		}
	}
}
