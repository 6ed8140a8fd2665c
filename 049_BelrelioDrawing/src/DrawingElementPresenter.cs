/*
 * Displays a drawing element by building a SilverlightSceneBuilder for it and showing its
 * RootCanvas in the template part named "presenter". UpdateVisualization runs on Loaded, after the
 * template is applied and after the element changes, and it does nothing until that part is found.
 * The scene is cached and reused until the element changes or the control unloads, when its
 * invalidation is switched off and it is dropped.
 */
namespace Belrelio.Drawing
{
	using System.Windows;
	using System.Windows.Controls;

	using Belrelio;

	/// <summary>
	/// Элемент управления, который отображает элемент чертежа.
	/// </summary>
	public class DrawingElementPresenter : Control
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса.
		/// </summary>
		public DrawingElementPresenter()
		{
			DefaultStyleKey = typeof(DrawingElementPresenter);
			Loaded += (a, b) => UpdateVisualization();
			Unloaded += (a, b) =>
			{
				if (presenter != null)
				{
					presenter.Content = null;
				}

				if (scene != null)
				{
					this.scene.IsInvalidationEnabled = false;
					this.scene = null;
				}
			};
		}

		public static readonly DependencyProperty DrawingElementProperty = 
			DependencyProperty.Register("DrawingElement", typeof(IDrawingElement), typeof(DrawingElementPresenter), new PropertyMetadata(
				new PropertyChangedCallback(OnDrawingElementChanged)));

		/// <summary>
		/// Возвращает или устанавливает элемент чертежа.
		/// </summary>
		public IDrawingElement DrawingElement
		{
			get { return (IDrawingElement)GetValue(DrawingElementProperty); }
			set { SetValue(DrawingElementProperty, value); }
		}
		
		private static void OnDrawingElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var presenter = d as DrawingElementPresenter;
			presenter.OnDrawingElementChanged((IDrawingElement)e.NewValue, (IDrawingElement)e.OldValue);
		}

		protected virtual void OnDrawingElementChanged(IDrawingElement newValue, IDrawingElement oldValue)
		{
			// Dropping the cached scene makes UpdateVisualization build a new one for the new
			// element; without this the reused scene would keep showing the old element.
			if (this.scene != null)
			{
				this.scene.IsInvalidationEnabled = false;
				this.scene = null;
			}

			UpdateVisualization();
		}

		private SilverlightSceneBuilder scene;
		private ContentPresenter presenter;

		private void UpdateVisualization()
		{
			if (presenter != null)
			{
				if (DrawingElement != null)
				{
					if (this.scene == null)
					{
						this.scene = new SilverlightSceneBuilder(DrawingElement) { IsInvalidationEnabled = true, AutoUpdate = true };
					}

					presenter.Content = this.scene.RootCanvas;
				}
				else
				{
					presenter.Content = null;
				}
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// A missing part, or one that is not a ContentPresenter, leaves presenter null, so
			// nothing is displayed.
			presenter = GetTemplateChild("presenter") as ContentPresenter;
			UpdateVisualization();
		}
	}
}
