namespace Belrelio.Drawing
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;

	using Belrelio;

	/// <summary>
	/// Объект, который анализирует события мыши и выполняет drag and drop операцию.
	/// </summary>
	public static class DragDropManager
	{
		/// <summary>
		/// Свойство зависимости, определяющее, следует ли автоматически анализировать события отображаемого элемента для совершения операцию drag and drop.
		/// </summary>
		public static readonly DependencyProperty AutoDragProperty =
			DependencyProperty.RegisterAttached("AutoDrag", typeof(bool), typeof(DragDropManager), new PropertyMetadata(
				new PropertyChangedCallback(OnAutoDragChanged)));
		
		/// <summary>
		/// Свойство зависимости, определяющее перемещаемый объект.
		/// </summary>
		public static readonly DependencyProperty DragObjectProperty =
			DependencyProperty.RegisterAttached("DragObject", typeof(object), typeof(DragDropManager), new PropertyMetadata(
				new PropertyChangedCallback(OnDragObjectChanged)));
		
		/// <summary>
		/// Свойстов зависимости, определяющее шаблон визуализации объекта, перемещаемого за курсором.
		/// </summary>
		public static readonly DependencyProperty DragTemplateProperty =
			DependencyProperty.RegisterAttached("DragTemplate", typeof(DataTemplate), typeof(DragDropManager), new PropertyMetadata(
				new PropertyChangedCallback(OnDragTemplateChanged)));

		/// <summary>
		/// All drag state is static, so only one drag can be in progress at a time across every
		/// element using AutoDrag.
		/// </summary>
		private static object dragObject;
		private static IDropTarget dropTarget;
		private static Popup dragDropPopup;		
		private static DragDropVisual dragDropVisual;

		private static FrameworkElement mouseDownElement;
		private static bool isDragged;
		private static Vector2D startPos;

		/// <summary>
		/// Возвращает или перемещаемый объект.
		/// </summary>
		public static object DragObject
		{
			get { return dragObject; }
		}

		private static void StartDrag(object dragObj, DataTemplate dragTemplate)
		{
			dragObject = dragObj;

			// The popup is created closed; Drag opens it on the first move.
			dragDropPopup = new Popup();
			dragDropVisual = new DragDropVisual();
			dragDropVisual.ContentTemplate = dragTemplate;
			dragDropVisual.Content = dragObj;

			dragDropPopup.Child = dragDropVisual;
		}

		private static void Drag(MouseEventArgs args)
		{
			UIElement rootVisual = Application.Current.RootVisual;

			// set popup position
			Point pos = args.GetPosition(rootVisual);
			// The popup is placed at the cursor in root visual coordinates, so the drag visual
			// follows the pointer across the whole application.
			dragDropPopup.VerticalOffset = pos.Y;
			dragDropPopup.HorizontalOffset = pos.X;
			dragDropPopup.IsOpen = true;

			// check for drop target.
			var curDropTarget = GetDropTarget(args);
			// Leave and enter are raised only when the target under the cursor changes, before
			// OnDrag for the new target.
			if (curDropTarget != dropTarget)
			{
				if (dropTarget != null)
				{
					// The leave position is measured against the new target, not the one being
					// left, and is taken against null when the cursor has moved off every target.
					dropTarget.OnDragLeave((Vector2D)args.GetPosition(curDropTarget as UIElement), DragObject);
				}

				dropTarget = curDropTarget;

				if (dropTarget != null)
				{
					dropTarget.OnDragEnter((Vector2D)args.GetPosition(curDropTarget as UIElement), DragObject);
				}
			}

			if (curDropTarget != null)
			{
				var state = curDropTarget.OnDrag((Vector2D)args.GetPosition(curDropTarget as UIElement), DragObject);
				dragDropVisual.DragDropState = state;
				// A target can hide the drag visual by returning Hidden; with no target at all the
				// visual stays shown as not allowed.
				dragDropVisual.Visibility = (state == DragDropState.Hidden) ? Visibility.Collapsed : Visibility.Visible;
			}
			else
			{
				dragDropVisual.DragDropState = DragDropState.NotAllowed;
				dragDropVisual.Visibility = Visibility.Visible;
			}
		}

		private static void EndDrag(MouseEventArgs args)
		{
			dragDropPopup.IsOpen = false;
			dragDropPopup = null;

			// The drop goes to whatever target is under the cursor on release, which may differ
			// from the last entered one; the last target gets no leave event.
			var curDropTarget = GetDropTarget(args);
			if (curDropTarget != null)
			{
				curDropTarget.OnDragEnd((Vector2D)args.GetPosition(curDropTarget as UIElement), DragObject);
			}

			dropTarget = null;
			dragObject = null;
		}

		private static IDropTarget GetDropTarget(MouseEventArgs args)
		{
			var rootVisual = Application.Current.RootVisual;
			var pos = args.GetPosition(rootVisual);

			// The first IDropTarget among the elements found at the point is used, in the order
			// that call returns them.
			var elements = VisualTreeHelper.FindElementsInHostCoordinates(pos, rootVisual);
			foreach (var obj in elements)
			{
				if (obj is IDropTarget)
				{
					return obj as IDropTarget;
				}
			}

			return null;
		}

		/// <summary>
		/// Возвращает значение свойства <see cref="AutoDragProperty"/>.
		/// </summary>
		/// <param name="obj">Объект, для которого возвращается значение свойства.</param>
		/// <returns></returns>
		public static bool GetAutoDrag(DependencyObject obj)
		{
			return (bool)obj.GetValue(AutoDragProperty);
		}

		/// <summary>
		/// Выполняет установку значения свойства <see cref="AutoDragProperty"/>.
		/// </summary>
		/// <param name="obj">Объект, для которого выполняется установка свойства.</param>
		/// <param name="value">Новое значение свойства.</param>
		public static void SetAutoDrag(DependencyObject obj, bool value)
		{
			obj.SetValue(AutoDragProperty, value);
		}

		private static void OnAutoDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var element = d as FrameworkElement;

			bool value = (bool)e.NewValue;
			// Handlers are attached only when the value becomes true; setting it back to false
			// leaves them attached, and setting true twice attaches them twice.
			if (value)
			{
				element.MouseLeftButtonDown += new MouseButtonEventHandler(element_MouseLeftButtonDown);
				element.MouseLeftButtonUp += new MouseButtonEventHandler(element_MouseLeftButtonUp);
				element.MouseMove += new MouseEventHandler(element_MouseMove);
				element.LostMouseCapture += new MouseEventHandler(element_LostMouseCapture);
			}
		}

		/// <summary>
		/// Возвращает значение свойства <see cref="DragObjectProperty"/>.
		/// </summary>
		/// <param name="obj">Объект, для которого возвращается значение свойства.</param>
		/// <returns>Значение свойства.</returns>
		public static object GetDragObject(DependencyObject obj)
		{
			return obj.GetValue(DragObjectProperty);
		}

		/// <summary>
		/// Выполняет установку значения свойства <see cref="DragObjectProperty"/>.
		/// </summary>
		/// <param name="obj">Объект, для которого выполняется установка свойства.</param>
		/// <param name="value">Устанавливаемое значение.</param>
		public static void SetDragObject(DependencyObject obj, object value)
		{
			obj.SetValue(DragObjectProperty, value);
		}

		private static void OnDragObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Выполняет получение значения свойства <see cref="DragTemplateProperty"/>.
		/// </summary>
		/// <param name="obj">Объект, для которого выполняется получение значения свойства.</param>
		/// <returns>Значение свойства.</returns>
		public static DataTemplate GetDragTemplate(DependencyObject obj)
		{
			return (DataTemplate)obj.GetValue(DragTemplateProperty);
		}

		/// <summary>
		/// Выполняет установку значения свойства <see cref="DragTemplateProperty"/>.
		/// </summary>
		/// <param name="obj">Объект, для которого выполняется установка свойства.</param>
		/// <param name="value">Устанавливаемое значение.</param>
		public static void SetDragTemplate(DependencyObject obj, DataTemplate value)
		{
			obj.SetValue(DragTemplateProperty, value);
		}

		private static void OnDragTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		private static void element_MouseMove(object sender, MouseEventArgs e)
		{
			var element = sender as FrameworkElement;
			if (mouseDownElement == element)
			{
				// test whether a drag should be performed

				Point mouseDownPoint = e.GetPosition(mouseDownElement);

				if (!isDragged)
				{
					// A drag starts only after the pointer moves more than 3 pixels from the press
					// point, so plain clicks are not treated as drags.
					if (((Vector2D)mouseDownPoint - startPos).Length > 3)
					{
						isDragged = true;
						StartDrag(GetDragObject(element), GetDragTemplate(element));
					}
				}

				if (isDragged)
				{
					Drag(e);
				}
			}
		}

		private static void element_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (isDragged)
			{
				EndDrag(e);
				isDragged = false;
			}

			// The event is marked handled only when this manager had captured the mouse for the
			// press.
			if (mouseDownElement != null)
			{
				mouseDownElement.ReleaseMouseCapture();
				mouseDownElement = null;
				e.Handled = true;
			}
		}

		private static void element_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A second press while one element already holds the capture is ignored.
			if (mouseDownElement == null)
			{
				mouseDownElement = sender as FrameworkElement;
				// Capture keeps move and up events coming to this element even when the pointer
				// leaves it during the drag.
				mouseDownElement.CaptureMouse();
				startPos = (Vector2D)e.GetPosition(mouseDownElement);
			}
		}

		private static void element_LostMouseCapture(object sender, MouseEventArgs e)
		{
			// Losing capture mid drag ends the drag as a drop at the current pointer position.
			if (sender == mouseDownElement)
			{
				if (isDragged)
				{
					EndDrag(e);
					isDragged = false;
				}

				mouseDownElement.ReleaseMouseCapture();
				mouseDownElement = null;
			}
		}
	}
}
