/*
 * Stores org-chart layout settings as keyed automated properties through the base extender. Each
 * static key identifies one setting, and each property reads or writes the value under its key
 * with GetValue and SetValue. OrgChartPortConnectionStrategy builds one around a connection's
 * start owner to read the direction, port, style and side flags that decide which ports a
 * connection uses. Defaults come from two places: six keys take their default in the key
 * constructor, and the other six declare it in the AutomatedProperty attribute.
 */
using Belrelio;
using Belrelio.Dispatch;
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    [GenericTypeDispatch(typeof(IDrawingElement), typeof(IOrgChartProperties))]
    [DeclaresExtendedProperties("OrgChart")]
    public class OrgChartProperties : AutomatedPropertiesExtender, IOrgChartProperties
    {
        #region Identity metadata

        /// <summary>
        /// The first six keys carry their default values themselves. ChildPort reuses the
        /// OrgChartLayoutDirection type and defaults to Top, while LayoutDirection defaults to
        /// Bottom.
        /// </summary>
        public static readonly AutomatedPropertyKey StartJagPropertyKey = new AutomatedPropertyKey(new Vector2D(0, 0));
        public static readonly AutomatedPropertyKey LayoutDirectionPropertyKey = new AutomatedPropertyKey(OrgChartLayoutDirection.Bottom);
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey(OrgChartLayoutKind.Parallel);
        public static readonly AutomatedPropertyKey PositioningPropertyKey = new AutomatedPropertyKey(OrgChartPositioning.Center);
        public static readonly AutomatedPropertyKey ChildPortPropertyKey = new AutomatedPropertyKey(OrgChartLayoutDirection.Top);
        public static readonly AutomatedPropertyKey PortConnectionStylePropertyKey = new AutomatedPropertyKey(OrgChartPortConnectionStyle.BestDistance);
        /// <summary>
        /// These six keys are created without a default. Their defaults (false, false, 40, 40, 40
        /// and true) come from the DefaultValue of the matching AutomatedProperty attribute
        /// instead.
        /// </summary>
        public static readonly AutomatedPropertyKey CanAutoInvertChildPortPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey TurnParentToDifferentSidesPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey HorizontalBetweenChildrenPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey VerticalBetweenChildrenPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey VerticalFromParentPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey IsExpandedPropertyKey = new AutomatedPropertyKey();

        #endregion


        #region Constructors and destructors

        public OrgChartProperties()
        {
        }

        /// <summary>
        /// Binds the settings to the given element. OrgChartPortConnectionStrategy passes the start
        /// port's owner cast with as, so an owner that is not Automated arrives here as null.
        /// </summary>
        public OrgChartProperties(Automated element)
        : base(element)
        {
        }

        #endregion



        /// <summary>
        /// Stored under StartJagPropertyKey with a default of (0, 0). The getter casts the stored
        /// value back to Vector2D.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        public Vector2D StartJag
        {
            get { return (Vector2D)GetValue(StartJagPropertyKey); }
            set { SetValue(StartJagPropertyKey, value); }
        }

        /// <summary>
        /// The parent's port side in OrgChartPortConnectionStrategy when TurnParentToDifferentSides
        /// is false. Otherwise it is passed as the layout direction to GetAutoConnectionPoint for
        /// both ends.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        public OrgChartLayoutDirection LayoutDirection
        {
            get { return (OrgChartLayoutDirection)GetValue(LayoutDirectionPropertyKey); }
            set { SetValue(LayoutDirectionPropertyKey, value); }
        }

        [AutomatedProperty(IsNotNull = true)]
        public OrgChartLayoutKind Kind
        {
            get { return (OrgChartLayoutKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }

        [AutomatedProperty(IsNotNull = true)]
        public OrgChartPositioning Positioning
        {
            get { return (OrgChartPositioning)GetValue(PositioningPropertyKey); }
            set { SetValue(PositioningPropertyKey, value); }
        }

        /// <summary>
        /// The fixed side for the child's port when CanAutoInvertChildPort is false. Otherwise it
        /// is passed to GetAutoConnectionPoint together with LayoutDirection.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        public OrgChartLayoutDirection ChildPort
        {
            get { return (OrgChartLayoutDirection)GetValue(ChildPortPropertyKey); }
            set { SetValue(ChildPortPropertyKey, value); }
        }

        /// <summary>
        /// Any value other than BestDistance makes OrgChartPortConnectionStrategy reassign the
        /// figure ports itself before the hierarchy strategy runs. BestDistance leaves the request
        /// unchanged by that loop.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        public OrgChartPortConnectionStyle PortConnectionStyle
        {
            get { return (OrgChartPortConnectionStyle)GetValue(PortConnectionStylePropertyKey); }
            set { SetValue(PortConnectionStylePropertyKey, value); }
        }

        /// <summary>
        /// When true, the child end's port comes from GetAutoConnectionPoint, with the parent
        /// passed first, instead of from the fixed ChildPort side.
        /// </summary>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool CanAutoInvertChildPort
        {
            get { return (bool)GetValue(CanAutoInvertChildPortPropertyKey); }
            set { SetValue(CanAutoInvertChildPortPropertyKey, value); }
        }

        /// <summary>
        /// When true, the parent end's port comes from GetAutoConnectionPoint, with the child
        /// passed first, instead of from the fixed LayoutDirection side.
        /// </summary>
        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        public bool TurnParentToDifferentSides
        {
            get { return (bool)GetValue(TurnParentToDifferentSidesPropertyKey); }
            set { SetValue(TurnParentToDifferentSidesPropertyKey, value); }
        }

        [AutomatedProperty(DefaultValue = 40d, IsNotNull = true)]
        public double HorizontalBetweenChildren
        {
            get { return (double)GetValue(HorizontalBetweenChildrenPropertyKey); }
            set { SetValue(HorizontalBetweenChildrenPropertyKey, value); }
        }

        [AutomatedProperty(DefaultValue = 40d, IsNotNull = true)]
        public double VerticalBetweenChildren
        {
            get { return (double)GetValue(VerticalBetweenChildrenPropertyKey); }
            set { SetValue(VerticalBetweenChildrenPropertyKey, value); }
        }

        [AutomatedProperty(DefaultValue = 40d, IsNotNull = true)]
        public double VerticalFromParent
        {
            get { return (double)GetValue(VerticalFromParentPropertyKey); }
            set { SetValue(VerticalFromParentPropertyKey, value); }
        }

        [AutomatedProperty(DefaultValue = true, IsNotNull = true)]
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedPropertyKey); }
            set { SetValue(IsExpandedPropertyKey, value); }
        }
    }
}
