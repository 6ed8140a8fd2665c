/*
 * Stores org-chart layout settings as extended properties attached to an Automated element. Each
 * property reads and writes its value through its own static key, using the base extender's
 * GetValue and SetValue, and casts the stored object back to the property's type. Enum-valued keys
 * are built with an initial value. The bool and double keys are built empty, and their defaults
 * are declared in the AutomatedProperty attribute instead.
 */
using Belrelio.Dispatch;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts;

[DeclaresExtendedProperties( "OrgChart" ) ]
[GenericTypeDispatch( typeof( IDrawingElement ), typeof( IOrgChartProperties ) )]
public class OrgChartProperties : AutomatedPropertiesExtender, IOrgChartProperties
{
	/// <summary>
	/// Passing a value to the key constructor gives this setting its initial value, here the zero
	/// vector.
	/// </summary>
	public static readonly AutomatedPropertyKey StartJagPropertyKey = new(new Vector2D( 0, 0));
	public static readonly AutomatedPropertyKey LayoutDirectionPropertyKey = new( OrgChartLayoutDirection.Bottom );
	public static readonly AutomatedPropertyKey KindPropertyKey = new( OrgChartLayoutKind.Parallel );
	public static readonly AutomatedPropertyKey PositioningPropertyKey = new( OrgChartPositioning.Center );
	public static readonly AutomatedPropertyKey ChildPortPropertyKey = new( OrgChartLayoutDirection.Top );
	public static readonly AutomatedPropertyKey PortConnectionStylePropertyKey = new( OrgChartPortConnectionStyle.BestDistance );
	/// <summary>
	/// These keys take no constructor value, so each matching property must state its default
	/// through DefaultValue in its attribute.
	/// </summary>
	public static readonly AutomatedPropertyKey CanAutoInvertChildPortPropertyKey = new AutomatedPropertyKey();
	public static readonly AutomatedPropertyKey TurnParentToDifferentSidesPropertyKey = new AutomatedPropertyKey();
	public static readonly AutomatedPropertyKey HorizontalBetweenChildrenPropertyKey = new AutomatedPropertyKey();
	public static readonly AutomatedPropertyKey VerticalBetweenChildrenPropertyKey = new AutomatedPropertyKey();
	public static readonly AutomatedPropertyKey VerticalFromParentPropertyKey = new AutomatedPropertyKey();
	public static readonly AutomatedPropertyKey IsExpandedPropertyKey = new AutomatedPropertyKey();

	public OrgChartProperties()
	{
		// Both constructors make this same call with the runtime type, so a subclass is looked up
		// as itself. The returned value is not kept.
		AutomatedType.GetModelType( GetType() );
	}

	/// <summary>
	/// Attaches the extender to an existing element through the base constructor rather than
	/// leaving it unattached.
	/// </summary>
	public OrgChartProperties( Automated element ) : base( element )
	{
		AutomatedType.GetModelType( GetType() );
	}

	/// <summary>
	/// Getters cast the stored object directly. A value of another type would throw, and so would a
	/// null unboxed to a value type, which IsNotNull is declared to rule out.
	/// </summary>
	[AutomatedProperty(IsNotNull = true) ]
	public Vector2D StartJag { get => (Vector2D)GetValue(StartJagPropertyKey); set => SetValue(StartJagPropertyKey, value); }
	
	[AutomatedProperty( IsNotNull = true ) ]
	public OrgChartLayoutDirection LayoutDirection { get => (OrgChartLayoutDirection)GetValue(LayoutDirectionPropertyKey); set => SetValue(LayoutDirectionPropertyKey, value); }
	
	[AutomatedProperty( IsNotNull = true ) ]
	public OrgChartLayoutKind Kind { get => (OrgChartLayoutKind)GetValue(KindPropertyKey); set => SetValue(KindPropertyKey, value); }
	
	[AutomatedProperty( IsNotNull = true ) ]
	public OrgChartPositioning Positioning { get => (OrgChartPositioning)GetValue(PositioningPropertyKey); set => SetValue(PositioningPropertyKey, value); }

	[AutomatedProperty( IsNotNull = true ) ]
	public OrgChartLayoutDirection ChildPort { get => (OrgChartLayoutDirection)GetValue( ChildPortPropertyKey ); set => SetValue( ChildPortPropertyKey, value ); }

	[AutomatedProperty( IsNotNull = true ) ]
	public OrgChartPortConnectionStyle PortConnectionStyle { get => (OrgChartPortConnectionStyle)GetValue( PortConnectionStylePropertyKey ); set => SetValue( PortConnectionStylePropertyKey, value ); }

	/// <summary>
	/// Unlike the enum settings, this default comes from the attribute and not from the key.
	/// </summary>
	[AutomatedProperty(IsNotNull = true, DefaultValue = false)]
	public bool CanAutoInvertChildPort { get => (bool)GetValue(CanAutoInvertChildPortPropertyKey); set => SetValue( CanAutoInvertChildPortPropertyKey, value ); }

	[AutomatedProperty( IsNotNull = true, DefaultValue =  false ) ]
	public bool TurnParentToDifferentSides { get => (bool)GetValue( TurnParentToDifferentSidesPropertyKey ); set => SetValue( TurnParentToDifferentSidesPropertyKey, value ); }
	
	/// <summary>
	/// Each of the three spacing values defaults to 40.
	/// </summary>
	[AutomatedProperty( IsNotNull = true, DefaultValue = 40d ) ]
	public double HorizontalBetweenChildren { get => (double)GetValue( HorizontalBetweenChildrenPropertyKey ); set => SetValue( HorizontalBetweenChildrenPropertyKey, value ); }

	[AutomatedProperty( IsNotNull = true, DefaultValue = 40d ) ]
	public double VerticalBetweenChildren { get => (double)GetValue( VerticalBetweenChildrenPropertyKey ); set => SetValue( VerticalBetweenChildrenPropertyKey, value ); }

	[AutomatedProperty( IsNotNull = true, DefaultValue = 40d ) ]
	public double VerticalFromParent { get => (double)GetValue( VerticalFromParentPropertyKey ); set => SetValue( VerticalFromParentPropertyKey, value ); }

	/// <summary>
	/// This is the only bool setting whose default is true.
	/// </summary>
	[AutomatedProperty( IsNotNull = true, DefaultValue = true ) ]
	public bool IsExpanded { get => (bool)GetValue( IsExpandedPropertyKey ); set => SetValue( IsExpandedPropertyKey, value ); }
}
