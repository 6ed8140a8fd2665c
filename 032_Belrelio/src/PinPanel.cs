/*
 * Places each child on a panel by fractions of the panel's own size rather than fixed coordinates.
 * Six pairs of attached double properties on the children set where a child is anchored
 * (LocationX/Y), which point of the child lands on that anchor (PinPointX/Y), an optional size as
 * a fraction of the panel (SizeX/Y) and a fixed offset in pixels (DisplacementX/Y). Changing any
 * of them invalidates the arrange pass of the element's visual parent. ArrangeOverride reads them
 * all back to place each child. Unset properties take the double default of 0.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Belrelio
{
	public class PinPanel : Panel
	{
		#region LocationX attached dependency property

		/// <summary>
		/// Fraction of the panel width for the anchor point; 0 is the left edge and 1 the right
		/// edge.
		/// </summary>
		public static readonly DependencyProperty LocationXProperty
			= DependencyProperty.RegisterAttached("LocationX", typeof(double), 
			typeof(PinPanel), new PropertyMetadata(OnLocationXChanged));

		public static double GetLocationX(DependencyObject obj)
		{
			return (double)obj.GetValue(LocationXProperty);
		}

		public static void SetLocationX(DependencyObject obj, double value)
		{
			obj.SetValue(LocationXProperty, value);
		}

		private static void OnLocationXChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			InvalidateParent(d);
		}
		
		#endregion


		#region LocationY attached dependency property

		public static readonly DependencyProperty LocationYProperty
			= DependencyProperty.RegisterAttached("LocationY", typeof(double), 
			typeof(PinPanel), new PropertyMetadata(OnLocationYChanged));

		public static double GetLocationY(DependencyObject obj)
		{
			return (double)obj.GetValue(LocationYProperty);
		}

		public static void SetLocationY(DependencyObject obj, double value)
		{
			obj.SetValue(LocationYProperty, value);
		}

		private static void OnLocationYChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			InvalidateParent(d);
		}
		
		#endregion

		#region Attached property

		/// <summary>
		/// Fraction of the child's own arranged width that is placed on the anchor; 0.5 centres the
		/// child horizontally on it.
		/// </summary>
		public static readonly DependencyProperty PinPointXProperty
			= DependencyProperty.RegisterAttached("PinPointX", typeof(double), 
			typeof(PinPanel), new PropertyMetadata(OnPinPointXChanged));

		public static double GetPinPointX(DependencyObject obj)
		{
			return (double)obj.GetValue(PinPointXProperty);
		}

		public static void SetPinPointX(DependencyObject obj, double value)
		{
			obj.SetValue(PinPointXProperty, value);
		}

		private static void OnPinPointXChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			InvalidateParent(d);
		}
		
		#endregion


		#region Attached property

		public static readonly DependencyProperty PinPointYProperty
			= DependencyProperty.RegisterAttached("PinPointY", typeof(double), 
			typeof(PinPanel), new PropertyMetadata(OnPinPointYChanged));

		public static double GetPinPointY(DependencyObject obj)
		{
			return (double)obj.GetValue(PinPointYProperty);
		}

		public static void SetPinPointY(DependencyObject obj, double value)
		{
			obj.SetValue(PinPointYProperty, value);
		}

		private static void OnPinPointYChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			InvalidateParent(d);
		}

		#endregion


		#region Attached property

		/// <summary>
		/// Fraction of the panel width given to the child; 0 means the child keeps its measured
		/// width.
		/// </summary>
		public static readonly DependencyProperty SizeXProperty =
			DependencyProperty.RegisterAttached("SizeX", typeof(double), 
			typeof(PinPanel), new PropertyMetadata(OnSizeXChanged));

		public static double GetSizeX(DependencyObject obj)
		{
			return (double)obj.GetValue(SizeXProperty);
		}

		public static void SetSizeX(DependencyObject obj, double value)
		{
			obj.SetValue(SizeXProperty, value);
		}

		private static void OnSizeXChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			InvalidateParent(d);
		}
		
		#endregion


		#region Attached property

		public static readonly DependencyProperty SizeYProperty
			= DependencyProperty.RegisterAttached("SizeY", typeof(double), 
			typeof(PinPanel), new PropertyMetadata(OnSizeYChanged));

		public static double GetSizeY(DependencyObject obj)
		{
			return (double)obj.GetValue(SizeYProperty);
		}

		public static void SetSizeY(DependencyObject obj, double value)
		{
			obj.SetValue(SizeYProperty, value);
		}

		private static void OnSizeYChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			InvalidateParent(d);
		}
		
		#endregion


		#region Attached property

		/// <summary>
		/// Offset in pixels added after the fractional placement; it is not scaled by either size.
		/// </summary>
		public static readonly DependencyProperty DisplacementXProperty =
			DependencyProperty.RegisterAttached("DisplacementX", typeof(double),
			typeof(PinPanel), new PropertyMetadata(OnDisplacementXChanged));

		public static double GetDisplacementX(DependencyObject obj)
		{
			return (double)obj.GetValue(DisplacementXProperty);
		}

		public static void SetDisplacementX(DependencyObject obj, double value)
		{
			obj.SetValue(DisplacementXProperty, value);
		}

		private static void OnDisplacementXChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			InvalidateParent(d);
		}
		
		#endregion


		#region Attached property

		public static readonly DependencyProperty DisplacementYProperty =
			DependencyProperty.RegisterAttached("DisplacementY", typeof(double),
			typeof(PinPanel), new PropertyMetadata(OnDisplacementYChanged));

		public static double GetDisplacementY(DependencyObject obj)
		{
			return (double)obj.GetValue(DisplacementYProperty);
		}

		public static void SetDisplacementY(DependencyObject obj, double value)
		{
			obj.SetValue(DisplacementYProperty, value);
		}

		private static void OnDisplacementYChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			InvalidateParent(d);
		}
		
		#endregion

		/// <summary>
		/// Only the arrange pass is redone, because every attached value is read in ArrangeOverride
		/// and none affects measuring; elements whose parent is missing or not a FrameworkElement
		/// are ignored.
		/// </summary>
		private static void InvalidateParent(DependencyObject obj)
		{
			FrameworkElement ui = obj as FrameworkElement;
			if (ui != null)
			{
				FrameworkElement uip = VisualTreeHelper.GetParent(ui) as FrameworkElement;
				if (uip != null)
				{
					uip.InvalidateArrange();
				}
			}
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			foreach (UIElement ui in this.Children)
			{
				// Children are measured with a large fixed bound so their natural size is known;
				// the panel then asks for all the space it is offered, or none along an unbounded axis.
				ui.Measure(new Size(10000, 10000));
			}

		    return new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width,
		        double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			foreach (UIElement ui in this.Children)
			{
				Vector2D ds = ui.DesiredSize.AsVector2D();
				Vector2D s = new Vector2D(GetSizeX(ui), GetSizeY(ui));
				// A non-zero fraction overrides the measured size, so a SizeX of 0.25 on a
				// 200-wide panel gives a width of 50, while 0 falls back to DesiredSize.
				s.X = s.X != 0 ? finalSize.Width * s.X : ds.X;
				s.Y = s.Y != 0 ? finalSize.Height * s.Y : ds.Y;

				// The anchor is the location fractions scaled by the panel size, for example (0.5,
				// 0.5) on 200x100 gives (100, 50).
				Vector2D pp = new Vector2D(GetLocationX(ui), GetLocationY(ui)).MultiplyComponents(finalSize.AsVector2D());
				// The pin offset uses the child's arranged size s, not the panel size, so a 40x20
				// child with pin point (0.5, 0.5) gives (20, 10).
				Vector2D p = new Vector2D(GetPinPointX(ui), GetPinPointY(ui)).MultiplyComponents(s);

				Vector2D offset = new Vector2D(GetDisplacementX(ui), GetDisplacementY(ui));

				// Continuing the example with no displacement: (100, 50) - (20, 10) + (0, 0) =
				// (80, 40), which centres the 40x20 child in the panel.
				Vector2D off = pp - p + offset;


				// Children are not clipped to the panel, so negative offsets or sizes larger than
				// finalSize place content outside its bounds.
				ui.Arrange(new Rect(off.AsPoint(), s.AsSize()));
			}

			// The panel always takes exactly the size it was given, whatever its children need.
			return finalSize;

		}
	}
}
