using Belrelio.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Belrelio.Drawing.Connections
{
	/// <summary>
	/// Adorner for connecting to lines
	/// </summary>
	public class LineConnectTargetAdorner : PointAdornerBase
	{
		/// <summary>
		/// Contains internal value for member Point2
		/// </summary>
		private Vector2D point2;

		/// <summary>
		/// Initializes a new instance of the <see cref="LineConnectTargetAdorner"/> class.
		/// </summary>
		/// <param name="container">Base container</param>
		/// <param name="element">Element owner</param>
		/// <param name="port">Port</param>
		public LineConnectTargetAdorner(IContainer container, IDrawingElement element, LinePort port)
			: base(container, element, "", InvalidateMode.Invalidate)
		{
			Port = port;
		}

		/// <summary>
		/// Gets or sets Port
		/// </summary>
		public LinePort Port { get; private set; }

		/// <summary>
		/// Gets or sets point 2 in the view
		/// </summary>
		public Vector2D Point2
		{
			get
			{
				return point2;
			}
			protected set
			{
				if (point2 != value)
				{
					point2 = value;
					RaisePropertyChanged("Point2");
				}
			}
		}

		/// <summary>
		/// Update properties
		/// </summary>
		protected override void UpdateProperties()
		{
			// Point is the start in view units; Point2 is the offset to the end, not an absolute
			// point. A line from (10,10) to (40,30) gives Point (10,10) and Point2 (30,20).
			Point = View.ToView(Port.StartPoint);
			Point2 = View.ToView(Port.EndPoint) - View.ToView(Port.StartPoint);
		}

		/// <summary>
		/// Gets control style
		/// </summary>
		/// <returns>Style</returns>
		public override Style GetControlStyle()
		{
			return AdornerStyles.LineConnectTarget;
		}

		/// <summary>
		/// Creates UI element
		/// </summary>
		/// <returns>Element</returns>
		public override FrameworkElement CreateUIElement()
		{
			FrameworkElement el = base.CreateUIElement();

			BindingHelper.SetBinding(el, AdornerControl.Point2Property, "Point2", null, null, BindingMode.OneWay);
			// Tag holds the port so ConnectTargetsManager can find this control by port reference.
			el.Tag = Port;
			// The template is applied and layout forced right away so the Point2 binding has
			// template parts to reach before the control is first shown.
			el.OnApplyTemplate();
			el.UpdateLayout();

			return el;
		}
	}
}
