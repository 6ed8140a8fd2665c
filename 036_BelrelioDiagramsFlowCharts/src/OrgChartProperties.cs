/*
 * Declares the "OrgChart" extended property set, registered by attribute for Element with
 * IOrgChartProperties. It holds eleven typed properties for org-chart layout direction, kind,
 * positioning, ports, spacing and expansion. Each property reads and writes its value through
 * GetValue and SetValue with its own static AutomatedPropertyKey, and the getter casts the stored
 * object back to the property's type. The first six keys are constructed with a default value. The
 * other five have none, and each of their AutomatedProperty attributes carries a DefaultValue
 * instead.
 */
using Belrelio;
using Belrelio.Dispatch;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
	{
	[DeclaresExtendedProperties("OrgChart")]
	[GenericTypeDispatch(typeof(Element), typeof(IOrgChartProperties))]
	public class OrgChartProperties : AutomatedPropertiesExtender, IOrgChartProperties
		{
		/// <summary>
		/// Keys are static and shared by every instance. Each getter and setter must use its own
		/// key, because a swapped key would make the cast read another property's boxed value.
		/// </summary>
		public static readonly AutomatedPropertyKey StartJagPropertyKey = new AutomatedPropertyKey(new Vector2D(0, 0));
		public static readonly AutomatedPropertyKey LayoutDirectionPropertyKey = new AutomatedPropertyKey(OrgChartLayoutDirection.TopToBottom);
		public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey(OrgChartLayoutKind.Tree);
		public static readonly AutomatedPropertyKey PositioningPropertyKey = new AutomatedPropertyKey(OrgChartPositioning.Center);
		/// <summary>
		/// ChildPort reuses the OrgChartLayoutDirection type. Its default is LeftToRight, while
		/// LayoutDirection defaults to TopToBottom.
		/// </summary>
		public static readonly AutomatedPropertyKey ChildPortPropertyKey = new AutomatedPropertyKey(OrgChartLayoutDirection.LeftToRight);
		public static readonly AutomatedPropertyKey PortConnectionStylePropertyKey = new AutomatedPropertyKey(OrgChartPortConnectionStyle.Parent);
		public static readonly AutomatedPropertyKey CanAutoInvertChildPortPropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey HorizontalBetweenChildrenPropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey VerticalBetweenChildrenPropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey VerticalFromParentPropertyKey = new AutomatedPropertyKey();
		public static readonly AutomatedPropertyKey IsExpandedPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(IsNotNull = true)]
		public Vector2D StartJag
			{
			get
				{
				// The cast unboxes the stored object and throws if the stored value is not a
				// Vector2D.
				return (Vector2D)GetValue(StartJagPropertyKey);
				}
			set
				{
				SetValue(StartJagPropertyKey, value);
				}
			}

		[AutomatedProperty(IsNotNull = true)]
		public OrgChartLayoutDirection LayoutDirection
			{
			get
				{
				return (OrgChartLayoutDirection)GetValue(LayoutDirectionPropertyKey);
				}
			set
				{
				SetValue(LayoutDirectionPropertyKey, value);
				}
			}

		[AutomatedProperty(IsNotNull = true)]
		public OrgChartLayoutKind Kind
			{
			get
				{
				return (OrgChartLayoutKind)GetValue(KindPropertyKey);
				}
			set
				{
				SetValue(KindPropertyKey, value);
				}
			}

		[AutomatedProperty(IsNotNull = true)]
		public OrgChartPositioning Positioning
			{
			get
				{
				return (OrgChartPositioning)GetValue(PositioningPropertyKey);
				}
			set
				{
				SetValue(PositioningPropertyKey, value);
				}
			}

		[AutomatedProperty(IsNotNull = true)]
		public OrgChartLayoutDirection ChildPort
			{
			get
				{
				return (OrgChartLayoutDirection)GetValue(ChildPortPropertyKey);
				}
			set
				{
				SetValue(ChildPortPropertyKey, value);
				}
			}

		[AutomatedProperty(IsNotNull = true)]
		public OrgChartPortConnectionStyle PortConnectionStyle
			{
			get
				{
				return (OrgChartPortConnectionStyle)GetValue(PortConnectionStylePropertyKey);
				}
			set
				{
				SetValue(PortConnectionStylePropertyKey, value);
				}
			}

		/// <summary>
		/// This key has no constructor default. If GetValue returns the attribute's false, the
		/// getter's bool cast succeeds.
		/// </summary>
		[AutomatedProperty(IsNotNull = true, DefaultValue = false)]
		public bool CanAutoInvertChildPort
			{
			get
				{
				return (bool)GetValue(CanAutoInvertChildPortPropertyKey);
				}
			set
				{
				SetValue(CanAutoInvertChildPortPropertyKey, value);
				}
			}

		/// <summary>
		/// The d suffix makes the default a boxed double. A plain 40 would box an int, and the
		/// getter's (double) unboxing cast would throw InvalidCastException if GetValue returned
		/// it.
		/// </summary>
		[AutomatedProperty(IsNotNull = true, DefaultValue = 40d)]
		public double HorizontalBetweenChildren
			{
			get
				{
				return (double)GetValue(HorizontalBetweenChildrenPropertyKey);
				}
			set
				{
				SetValue(HorizontalBetweenChildrenPropertyKey, value);
				}
			}

		[AutomatedProperty(IsNotNull = true, DefaultValue = 40d)]
		public double VerticalBetweenChildren
			{
			get
				{
				return (double)GetValue(VerticalBetweenChildrenPropertyKey);
				}
			set
				{
				SetValue(VerticalBetweenChildrenPropertyKey, value);
				}
			}

		[AutomatedProperty(IsNotNull = true, DefaultValue = 40d)]
		public double VerticalFromParent
			{
			get
				{
				return (double)GetValue(VerticalFromParentPropertyKey);
				}
			set
				{
				SetValue(VerticalFromParentPropertyKey, value);
				}
			}

		/// <summary>
		/// This defaults to true, so an element counts as expanded until a false value is set.
		/// </summary>
		[AutomatedProperty(IsNotNull = true, DefaultValue = true)]
		public bool IsExpanded
			{
			get
				{
				return (bool)GetValue(IsExpandedPropertyKey);
				}
			set
				{
				SetValue(IsExpandedPropertyKey, value);
				}
			}
		}
	}
