namespace Belrelio.Drawing
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

	using Belrelio;

	/// <summary>
	/// Сервис для редактрования элемента непосредственно на канве.
	/// </summary>
	public class InplaceEditorService
	{
		private IViewService viewService;
		private ChangeTracker changeTracker;

		private FrameworkElement inplaceEditor;
		private IInplaceEditorProvider provider;
		private System.Windows.Shapes.Rectangle back;

		/// <summary>
		/// Инициализирует новый изкземпляр класса.
		/// </summary>
		/// <param name="container">Контейнер сервисов.</param>
		public InplaceEditorService(IContainer container)
		{
			this.Container = container;
		}

		/// <summary>
		/// Возвращает контейнер сервисов.
		/// </summary>
		public IContainer Container { get; private set; }

		/// <summary>
		/// Возвращает сервис по работе с областью вывода.
		/// </summary>
		public IViewService ViewService
		{
			get
			{
				if (this.viewService == null)
				{
					this.viewService = this.Container.Resolve<IViewService>();
				}

				return this.viewService;
			}
		}

		/// <summary>
		/// Возвращает службу отслеживания измененй.
		/// </summary>
		public ChangeTracker ChangeTracker
		{
			get
			{
				if (this.changeTracker == null)
				{
					this.changeTracker = this.Container.Resolve<ChangeTracker>();
				}

				return this.changeTracker;
			}
		}

		/// <summary>
		/// Возвращает слой адорнеров.
		/// </summary>
		public Canvas AdornersLayer
		{
			get { return this.ViewService.ViewSurface.AdornersLayer; }
		}

		/// <summary>
		/// Выполняет отображение редактора для элемента элемента.
		/// </summary>
		/// <param name="element">Элемент, для которого следует отобразить редактор.</param>
		/// <param name="text">Текст для редактирования.</param>
		public void ShowEditor(IDrawingElement element, string text = null)
		{
			// Hide previously shown editor.
			this.HideEditor();

			// Resolve editor provider for element.
			this.provider = this.Container.Resolve<IInplaceEditorProvider>(element);

			// Call editor provider to create inplace editor.
			if (this.provider.SupportEditor)
			{
				// Start editing transaction.
				this.ChangeTracker.BeginTransaction();
				// The operation and transaction opened here stay open until HideEditor closes
				// them, so every shown editor must be hidden once to keep begin and end calls
				// paired.
				this.ChangeTracker.BeginOperation();

				// Created background rectangle to capture mouse events.
				this.back = new System.Windows.Shapes.Rectangle();
				// The transparent rectangle covers the whole adorner layer so a click anywhere
				// outside the editor reaches it and closes the editor; its size is taken once and
				// does not follow later resizes.
				this.back.Width = this.AdornersLayer.ActualWidth;
				this.back.Height = this.AdornersLayer.ActualHeight;
				this.back.Fill = new SolidColorBrush(Colors.Transparent);
				this.back.MouseLeftButtonDown += (sender, args) =>
				{
					this.HideEditor();
					// Marked handled so the click that closes the editor does not also reach the
					// tools underneath.
					args.Handled = true;
				};
				this.AdornersLayer.Children.Add(this.back);

				// Create editor control.
				this.inplaceEditor = this.provider.CreateEditor(text);
				// Added after the background rectangle so it sits above it and receives its own
				// clicks.
				this.AdornersLayer.Children.Add(this.inplaceEditor);

				// Set focus do that editor sould be accept keyboard events.
				FocusHelper.SetFocus(this.inplaceEditor);
			}
		}

		/// <summary>
		/// Выполняет скрытие редактора.
		/// </summary>
		public void HideEditor()
		{
			// A null editor means nothing is shown, so calling this twice, or before any
			// ShowEditor, neither saves nor commits anything.
			if (this.inplaceEditor != null)
			{
				// Save shown editor.
				this.provider.OnHideEditor(this.inplaceEditor);

				// Remove editor and transparent background from adorners layer.
				this.AdornersLayer.Children.Remove(this.inplaceEditor);
				this.AdornersLayer.Children.Remove(this.back);

				// Clear member fields.
				this.inplaceEditor = null;
				// The provider field is kept; only the editor and rectangle are cleared, and the
				// null editor is what marks the service as idle.
				this.back = null;

				// Commit editing.
				this.ChangeTracker.EndOperation();
				// Commit happens after the provider has saved the text, so the saved value is part
				// of the transaction.
				this.ChangeTracker.CommitTransaction();
			}
		}

		/// <summary>
		/// Возвращает значение функции, указывающей на возможность редактирования элемента на месте.
		/// </summary>
		/// <param name="element">Элемент, для которого получается информация.</param>
		/// <returns>True, если редактирования доступно; False - в противном случае</returns>
		public bool SupportEditor(IDrawingElement element)
		{
			// Resolves a fresh provider per call and does not touch the provider used by an open
			// editor.
			var provider = this.Container.Resolve<IInplaceEditorProvider>(element);
			return provider.SupportEditor;
		}
	}
}
