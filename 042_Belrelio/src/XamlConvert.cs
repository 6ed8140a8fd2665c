/*
 * Extension methods copy WPF points, sizes, rectangles and colours to and from Belrelio's own
 * types component by component. XamlUINavigationService maps view-model types to control types,
 * shows a model in a modal window, and stacks open modals so CloseModal closes the latest.
 */
using Belrelio;
using System.Windows.Media;
using System.Windows;
using System;

namespace Belrelio
{
	public static class XamlConvert
	{
		public static Vector2D AsVector2D(this Point point)
		{
			return new Vector2D(point.X, point.Y);
		}

		public static Vector2D AsVector2D(this Size size)
		{
			return new Vector2D(size.Width, size.Height);
		}

		public static Point AsPoint(this Vector2D vector)
		{
			return new Point(vector.X, vector.Y);
		}

		/// <summary>
		/// WPF Size rejects negative components, so a negative coordinate throws here.
		/// </summary>
		public static Size AsSize(this Vector2D vector)
		{
			return new Size(vector.X, vector.Y);
		}

		public static System.Windows.Media.Color AsXamlColor(this Belrelio.Color color)
		{
			return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		public static Belrelio.Color FromXamlColor(this System.Windows.Media.Color color)
		{
			return Belrelio.Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		public static Rectangle2D AsRectangle2D(this Rect rect)
		{
			return new Rectangle2D(rect.X, rect.Y, rect.Width, rect.Height);
		}

		public static Rect AsRect(this Rectangle2D rect)
		{
			return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
		}
	}

	public class XamlUINavigationService : IUINavigationService
	{
		/// <summary>
		/// Keyed by exact runtime model type; a subclass of a registered model finds no route.
		/// </summary>
		System.Collections.Generic.Dictionary<Type, Type> routes = new System.Collections.Generic.Dictionary<Type, Type>();
		System.Collections.Generic.Stack<Window> modalStack = new System.Collections.Generic.Stack<Window>();

		public void AddRoute(Type modelType, Type controlType)
		{
			routes.Add(modelType, controlType);
		}

		public void Navigate(ViewModel model)
		{
			var view = routes[model.GetType()];
			throw new NotImplementedException();
		}

		public System.Threading.Tasks.Task ShowModal(ViewModel model)
		{
			// The control type needs a public parameterless constructor; the title binds to the
			// model's Title through DataContext.
			var element = Activator.CreateInstance(routes[model.GetType()]) as FrameworkElement;
			var window = new Window();
			window.DataContext = model;
			window.Content = element;
			window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			window.WindowStyle = WindowStyle.SingleBorderWindow;
			window.ResizeMode = ResizeMode.NoResize;
			window.SizeToContent = SizeToContent.WidthAndHeight;
			window.SetBinding(Window.TitleProperty, "Title");
			modalStack.Push(window);
			window.ShowDialog();
			// CloseModal pops before closing, so this pops only when the window closed another
			// way, such as from its title bar.
			if (modalStack.Count > 0 && modalStack.Peek() == window)
				modalStack.Pop();
			return System.Threading.Tasks.Task.FromResult(1);
		}

		public void GoBack()
		{
			throw new NotImplementedException();
		}

		public void CloseModal()
		{
			// An empty stack throws.
			var window = modalStack.Pop();
			window.Close();
		}
	}
}
