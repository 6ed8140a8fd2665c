/*
 * Holds one set of org-chart layout settings, copies them onto any IOrgChartProperties target, and
 * offers a static catalog of predefined schemes found by a string key. The key is built from kind,
 * positioning, start jag, child port, the auto-invert flag, layout direction and the turn flag.
 * Spacing, expansion and port connection style are not in the key, so schemes differing only in
 * those share a key. The catalog is built on first read of Schemes, and that same list instance is
 * returned to every caller afterwards.
 */
using Belrelio;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    public class OrgChartScheme : IOrgChartProperties
    {
        #region Default values

        /// <summary>
        /// The three spacing defaults are set by the parameterless constructor; the other
        /// constructor keeps them because it chains to it.
        /// </summary>
        private const int DefaultHorizontalBetweenChildren = 40;

        private const int DefaultVerticalBetweenChildren = 40;

        private const int DefaultVerticalFromParent = 40;

        /// <summary>
        /// The parameterized constructor has no argument for this, so every scheme it builds starts
        /// expanded.
        /// </summary>
        private const bool DefaultIsExpanded = true;

        #endregion

        #region Ctor

        /// <summary>
        /// Properties not set here keep their type defaults, such as the zero value of each enum.
        /// </summary>
        public OrgChartScheme()
        {
            HorizontalBetweenChildren = DefaultHorizontalBetweenChildren;
            VerticalBetweenChildren = DefaultVerticalBetweenChildren;
            VerticalFromParent = DefaultVerticalFromParent;
            IsExpanded = DefaultIsExpanded;
        }

        /// <summary>
        /// Only the first four arguments are required. Layout direction defaults to Bottom and port
        /// connection style to FromSettings; spacing and expansion come from the chained
        /// constructor.
        /// </summary>
        public OrgChartScheme(OrgChartLayoutKind kind, OrgChartPositioning positioning, Vector2D startJag, OrgChartLayoutDirection childPort, bool canAutoInvertChildPort = false,OrgChartLayoutDirection layoutDirection = OrgChartLayoutDirection.Bottom, OrgChartPortConnectionStyle portConnectionStyle = OrgChartPortConnectionStyle.FromSettings, bool turnParentToDifferentSides = false)
            : this()
        {
            StartJag = startJag;
            LayoutDirection = layoutDirection;
            Kind = kind;
            Positioning = positioning;
            ChildPort = childPort;
            PortConnectionStyle = portConnectionStyle;
            CanAutoInvertChildPort = canAutoInvertChildPort;
            TurnParentToDifferentSides = turnParentToDifferentSides;
        }

        #endregion

        #region Properies

        /// <summary>
        /// Appears in Key as X followed directly by Y, with no separator between them.
        /// </summary>
        public Vector2D StartJag { get; set; }

        public OrgChartLayoutDirection LayoutDirection { get; set; }

        public OrgChartLayoutKind Kind { get; set; }

        public OrgChartPositioning Positioning { get; set; }

        public OrgChartLayoutDirection ChildPort { get; set; }

        public OrgChartPortConnectionStyle PortConnectionStyle { get; set; }

        public bool CanAutoInvertChildPort { get; set; }

        public bool TurnParentToDifferentSides { get; set; }

        public double HorizontalBetweenChildren { get; set; }

        public double VerticalBetweenChildren { get; set; }

        public double VerticalFromParent { get; set; }

        public bool IsExpanded { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// A full copy: the non-spacing settings first, then the three spacing values.
        /// </summary>
        public void Apply(IOrgChartProperties orgChartElement)
        {
            ApplyWithoutSpacing(orgChartElement);
            orgChartElement.HorizontalBetweenChildren = HorizontalBetweenChildren;
            orgChartElement.VerticalBetweenChildren = VerticalBetweenChildren;
            orgChartElement.VerticalFromParent = VerticalFromParent;
        }

        /// <summary>
        /// Copies every setting except the three spacing values; IsExpanded is included.
        /// </summary>
        public void ApplyWithoutSpacing(IOrgChartProperties orgChartElement)
        {
            orgChartElement.StartJag = StartJag;
            orgChartElement.LayoutDirection = LayoutDirection;
            orgChartElement.Kind = Kind;
            orgChartElement.Positioning = Positioning;
            orgChartElement.ChildPort = ChildPort;
            orgChartElement.PortConnectionStyle = PortConnectionStyle;
            orgChartElement.CanAutoInvertChildPort = CanAutoInvertChildPort;
            orgChartElement.TurnParentToDifferentSides = TurnParentToDifferentSides;
            orgChartElement.IsExpanded = IsExpanded;
        }

        /// <summary>
        /// Example: Parallel, Near, jag (1,0), ChildPort Top, auto-invert off, direction Bottom
        /// gives "Parallel_Near_10_Top_False_Bottom". With jag (-1,0), "-10" becomes "m10", and
        /// every hyphen in the string is replaced. A true turn flag appends "Turn" directly after
        /// the direction.
        /// </summary>
        public string Key => $"{Kind}_{Positioning}_{StartJag.X}{StartJag.Y}_{ChildPort}_{CanAutoInvertChildPort}_{LayoutDirection}{(TurnParentToDifferentSides ? "Turn" : "")}".Replace("-", "m");

        /// <summary>
        /// Its key matches the first catalog entry, because the port connection style (BestDistance
        /// here) is not part of the key. Looking this key up therefore returns a scheme using
        /// FromSettings.
        /// </summary>
        public static OrgChartScheme GetDefaultScheme() => new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Top, portConnectionStyle: OrgChartPortConnectionStyle.BestDistance);

        /// <summary>
        /// Returns a new instance on each call, with all settings copied, including spacing.
        /// </summary>
        public OrgChartScheme Clone()
        {
            OrgChartScheme clone = new OrgChartScheme();
            Apply(clone);
            return clone;
        }

        #endregion

        #region Schemes

        /// <summary>
        /// Shared across all instances; null until Schemes is first read.
        /// </summary>
        private static List<OrgChartScheme> schemes;

        public static List<OrgChartScheme> Schemes
        {
            get
            {
                // Entries are added in a fixed order, and lookups return the first matching key,
                // so order decides which entry wins any key clash.
                if (schemes == null)
                {
                    schemes = new List<OrgChartScheme>();

                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Left));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Right));
                    // The positional true after the child port sets canAutoInvertChildPort; the
                    // next two entries also pass a non-default layout direction.
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Right, true));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Right, false, OrgChartLayoutDirection.Left));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Left, false, OrgChartLayoutDirection.Right));

                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Near, Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Near, Vector2D.Empty, OrgChartLayoutDirection.Right));
                    // Near positioning is paired with jag (1,0) here, and Far positioning below
                    // with (-1,0).
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Near, new Vector2D(1.0, 0.0), OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Near, new Vector2D(1.0, 0.0), OrgChartLayoutDirection.Right));

                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Far, Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Far, Vector2D.Empty, OrgChartLayoutDirection.Left));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Far, new Vector2D(-1.0, 0.0), OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Far, new Vector2D(-1.0, 0.0), OrgChartLayoutDirection.Left));

                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Near, Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Near, Vector2D.Empty, OrgChartLayoutDirection.Right));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Near, new Vector2D(1.0, 0.0), OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Near, new Vector2D(1.0, 0.0), OrgChartLayoutDirection.Right));

                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Far, Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Far, Vector2D.Empty, OrgChartLayoutDirection.Left));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Far, new Vector2D(-1.0, 0.0), OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Far, new Vector2D(-1.0, 0.0), OrgChartLayoutDirection.Left));

                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Right));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Left));

                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.SideBySide2Column, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.SideBySide2Column, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Left,true));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.SideBySide4Column, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.SideBySide4Column, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Left, true));


                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Ladder, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Ladder, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Left,true));
                    // The two Map entries are the only catalog schemes that set
                    // turnParentToDifferentSides, so only their keys end in "Turn".
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Map, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Left, canAutoInvertChildPort: true,layoutDirection: OrgChartLayoutDirection.Bottom, turnParentToDifferentSides: true));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Map, OrgChartPositioning.Center, Vector2D.Empty, OrgChartLayoutDirection.Top, canAutoInvertChildPort: true, layoutDirection: OrgChartLayoutDirection.Right, turnParentToDifferentSides: true));


                }
                return schemes;
            }
        }

        /// <summary>
        /// Compares whole key strings exactly and returns null when no catalog entry matches.
        /// </summary>
        public static OrgChartScheme FindStandartScheme(string key) => Schemes.FirstOrDefault(scheme => scheme.Key == key);

        #endregion
    }
}
