/*
 * Hosts a drawing element in a WPF Canvas by wrapping it in a XamlSceneBuilder and adding the
 * builder's root canvas as the only child. Changes to the DrawingElement property, the Loaded
 * event and OnApplyTemplate all go through Prepare. Prepare disables and drops any previous
 * builder before it creates a new one. A new builder is made only while the control is loaded.
 * Unloading only switches off the current builder's invalidation, and the next Loaded event
 * rebuilds everything from scratch.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Belrelio.Drawing
{
	public class DrawingElementPresenter : Canvas
	{
		/// <summary>
		/// Typed as object, so any value is accepted; Prepare treats anything that is not an
		/// IDrawingElement as null.
		/// </summary>
		public static readonly DependencyProperty DrawingElementProperty =DependencyProperty.Register("DrawingElement", typeof(object), typeof(DrawingElementPresenter),new PropertyMetadata(null,OnDrawingElementChanged));
		private static void OnDrawingElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as DrawingElementPresenter).OnDrawingElementChanged(e.NewValue, e.OldValue);
		}
		public object DrawingElement
		{
			get
			{
				return GetValue(DrawingElementProperty);
			}
			set
			{
				SetValue(DrawingElementProperty, value);
			}
		}

		bool isLoaded;
		protected virtual void OnDrawingElementChanged(object newValue, object oldValue)
		{
			// Always forced, so assigning the same element again still tears down the builder and
			// rebuilds it.
			Prepare(true);
		}
		public static readonly DependencyProperty AsyncUpdateProperty = DependencyProperty.Register("AsyncUpdate", typeof(Boolean), typeof(DrawingElementPresenter), new PropertyMetadata(false, OnAsyncUpdateChanged));
		private static void OnAsyncUpdateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as DrawingElementPresenter).OnAsyncUpdateChanged((Boolean)e.NewValue, (Boolean)e.OldValue);
		}
		public bool AsyncUpdate
		{
			get
			{
				return (Boolean)GetValue(AsyncUpdateProperty);
			}
			set
			{
				SetValue(AsyncUpdateProperty, value);
			}
		}

		protected virtual void OnAsyncUpdateChanged(Boolean newValue, Boolean oldValue)
		{
			if (builder != null)
				builder.AsyncUpdate = newValue;
		}

		public DrawingElementPresenter()
		{
			Loaded += new RoutedEventHandler((a, b) =>
			{
				isLoaded = true;
				Prepare(true);
			});
			Unloaded += new RoutedEventHandler((a, b) =>
			{
				isLoaded = false;
				if (builder != null)
					builder.IsInvalidationEnabled = false;
			});
		}

		XamlSceneBuilder builder;
		IDrawingElement visibleElement;
		void Prepare(bool force = false)
		{
			var newElement = DrawingElement as IDrawingElement;
			// A forced call rebuilds even when the element is unchanged.
			if (newElement != visibleElement | force)
			{
				if (builder != null)
				{
					// The old builder's invalidation is switched off before it is dropped, and its
					// canvas is removed from Children.
					builder.IsInvalidationEnabled = false;
					builder = null;
					Children.Clear();
					
				}
				// Cleared first so that, when the control is not loaded, a later call sees a
				// change and builds.
				visibleElement = null;
				if (isLoaded)
				{
					visibleElement = newElement;
					if (newElement != null)
					{
						builder = new XamlSceneBuilder(newElement);
						builder.AutoUpdate = true;
						
						// isLoaded is always true inside this branch.
						builder.IsInvalidationEnabled = isLoaded;
						builder.AsyncUpdate = AsyncUpdate;
						builder.Update();
						Children.Add(builder.RootCanvas);
					}
				}
				
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Not forced, so this rebuilds only if DrawingElement differs from the element shown
			// last.
			Prepare();

		}
	}
}
