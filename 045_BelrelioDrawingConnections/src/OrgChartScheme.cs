/*
 * Holds one combination of org-chart layout settings, copies it onto any IOrgChartProperties
 * target and names it with a string key. A static list of predefined schemes, built on first read,
 * serves as a catalog that FindStandartScheme searches by that key. Apply copies everything, while
 * ApplyWithoutSpacing leaves the target's three spacing values alone; Clone relies on Apply, since
 * the scheme itself implements IOrgChartProperties.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    public class OrgChartScheme:IOrgChartProperties
    {
        #region Const

        /// <summary>
        /// Spacing defaults for the parameterless constructor; each of the three gaps starts at 40.
        /// </summary>
        private const int DefaultHorizontalBetweenChildren = 40;
        private const int DefaultVerticalBetweenChildren = 40;
        private const int DefaultVerticalFromParent = 40;
        private const bool DefaultIsExpanded = true;

        #endregion

        /// <summary>
        /// Every scheme starts with the default spacings and expanded state; the parameterized
        /// constructor chains here, so catalog entries carry these values too.
        /// </summary>
        public OrgChartScheme()
        {
            HorizontalBetweenChildren = DefaultHorizontalBetweenChildren;
            VerticalBetweenChildren = DefaultVerticalBetweenChildren;
            VerticalFromParent = DefaultVerticalFromParent;
            IsExpanded = DefaultIsExpanded;
        }

        /// <summary>
        /// Only the arguments after childPort are optional: unless given, the child port is not
        /// auto-inverted, the layout direction is Bottom, the port style is FromSettings and the
        /// parent is not turned to different sides.
        /// </summary>
        public OrgChartScheme(OrgChartLayoutKind kind, OrgChartPositioning positioning, Vector2D startJag, OrgChartLayoutDirection childPort, bool canAutoInvertChildPort = false, OrgChartLayoutDirection layoutDirection = OrgChartLayoutDirection.Bottom, OrgChartPortConnectionStyle portConnectionStyle = OrgChartPortConnectionStyle.FromSettings, bool turnParentToDifferentSides = false)
            :this()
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

        /// <summary>
        /// Not set by the parameterized constructor, so it keeps the default true unless assigned
        /// later.
        /// </summary>
        public bool IsExpanded { get; set; }

        /// <summary>
        /// Writes the full set of scheme values onto the target, the non-spacing ones first via
        /// ApplyWithoutSpacing and the three gaps after.
        /// </summary>
        public void Apply(IOrgChartProperties orgChartElement)
        {
            ApplyWithoutSpacing(orgChartElement);
            orgChartElement.HorizontalBetweenChildren = HorizontalBetweenChildren;
            orgChartElement.VerticalBetweenChildren = VerticalBetweenChildren;
            orgChartElement.VerticalFromParent = VerticalFromParent;
        }

        /// <summary>
        /// Copies every setting except the three spacing values, so the target keeps its own gaps
        /// but takes this scheme's kind, positioning, directions, port style and flags, IsExpanded
        /// included.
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
        /// Joins Kind, Positioning, StartJag X and Y written back to back, ChildPort,
        /// CanAutoInvertChildPort, LayoutDirection and an optional "Turn" suffix, then turns each
        /// minus sign into "m". For example Perpendicular, Far, jag (-1, 0), child port Left, no
        /// auto-invert and layout Bottom give "Perpendicular_Far_m10_Left_False_Bottom".
        /// PortConnectionStyle, the spacings and IsExpanded are not in the key, so schemes
        /// differing only in those share one key.
        /// </summary>
        public string Key
        {
            get
            {
                return string.Format("{0}_{1}_{2}{3}_{4}_{5}_{6}{7}", Kind, Positioning, StartJag.X, StartJag.Y, ChildPort, 
                    CanAutoInvertChildPort, LayoutDirection, TurnParentToDifferentSides ? "Turn" : "")
                    .Replace("-", "m");
            }
        }

        /// <summary>
        /// Parallel, centered, child port Top, layout Bottom and BestDistance port style; it
        /// differs from the first catalog entry only in port style, which the key ignores, so both
        /// give the same Key.
        /// </summary>
        public static OrgChartScheme GetDefaultScheme()
        {
            return new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center,
                Vector2D.Empty, OrgChartLayoutDirection.Top, false, OrgChartLayoutDirection.Bottom,
                OrgChartPortConnectionStyle.BestDistance);
        }

        /// <summary>
        /// Starts from a default instance and copies every value with Apply, spacings included, so
        /// nothing is shared back with this scheme except the StartJag value.
        /// </summary>
        public OrgChartScheme Clone()
        {
            OrgChartScheme result = new OrgChartScheme();
            Apply(result);
            return result;
        }

        /// <summary>
        /// Backing list for Schemes; null until the first read.
        /// </summary>
        private static List<OrgChartScheme> schemes;

        /// <summary>
        /// Built on the first read, after which the same list instance is returned each time; it
        /// holds 32 entries in the order added: 14 Parallel, 10 Perpendicular, then two each for
        /// SideBySide2Column, SideBySide4Column, Ladder and Map.
        /// </summary>
        public static List<OrgChartScheme> Schemes
        {
            get  
            {
                if (schemes == null)
                {
                    schemes = new List<OrgChartScheme>();
                    # region Parallel Layout

                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Left));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Right));
                    // Same as the entry above except that the child port may be auto-inverted,
                    // which changes its key.
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Right, true));
                    // This entry and the next lay children out sideways, with the child port on
                    // the side opposite the layout direction.
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Right, false, OrgChartLayoutDirection.Left));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Left, false, OrgChartLayoutDirection.Right));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Near,
                        Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Near,
                        Vector2D.Empty, OrgChartLayoutDirection.Right));
                    // A jag of (1, 0) pairs only with Near positioning, and (-1, 0) only with Far.
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Near,
                        new Vector2D(1, 0), OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Near,
                        new Vector2D(1, 0), OrgChartLayoutDirection.Right));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Far,
                        Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Far,
                        Vector2D.Empty, OrgChartLayoutDirection.Left));
                    // The negative jag shows up as "m10" in this scheme's key.
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Far,
                        new Vector2D(-1, 0), OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Parallel, OrgChartPositioning.Far,
                        new Vector2D(-1, 0), OrgChartLayoutDirection.Left));

                    #endregion
                    # region Perpendicular Layout

                    // Perpendicular entries use Near with Top or Right child ports and Far with
                    // Top or Left ones, with and without a jag; the last two are centered with
                    // side child ports.
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Near,
                        Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Near,
                        Vector2D.Empty, OrgChartLayoutDirection.Right));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Near,
                        new Vector2D(1, 0), OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Near,
                        new Vector2D(1, 0), OrgChartLayoutDirection.Right));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Far,
                        Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Far,
                        Vector2D.Empty, OrgChartLayoutDirection.Left));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Far,
                        new Vector2D(-1, 0), OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Far,
                        new Vector2D(-1, 0), OrgChartLayoutDirection.Left));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Right));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Perpendicular, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Left));
                    #endregion
                    # region SideBySide2Column

                    // The column and ladder kinds come in pairs: one with child port Top, and one
                    // with child port Left that may be auto-inverted.
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.SideBySide2Column, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.SideBySide2Column, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Left, true));


                    #endregion
                    # region SideBySide4Column

                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.SideBySide4Column, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.SideBySide4Column, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Left, true));
                    #endregion

                    # region Ladder2Column

                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Ladder, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Top));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Ladder, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Left, true));


                    #endregion

                    #region Map
                    // The two Map entries are the only ones that turn the parent to different
                    // sides, so their keys end in "Turn"; the second also lays children out toward
                    // Right with child port Top.
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Map, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Left, true, OrgChartLayoutDirection.Bottom,
                        OrgChartPortConnectionStyle.FromSettings, true));
                    schemes.Add(new OrgChartScheme(OrgChartLayoutKind.Map, OrgChartPositioning.Center,
                        Vector2D.Empty, OrgChartLayoutDirection.Top, true, OrgChartLayoutDirection.Right,
                        OrgChartPortConnectionStyle.FromSettings, true));
                    #endregion
                    
                }
                return schemes;
            }
        }

        /// <summary>
        /// Returns the first catalog scheme whose Key equals the given string, or null when none
        /// matches, building the catalog if needed. Because Key ignores spacing, port style and
        /// IsExpanded, a customized scheme's Key still finds its catalog entry.
        /// </summary>
        public static OrgChartScheme FindStandartScheme(string key)
        {
            return OrgChartScheme.Schemes.FirstOrDefault(scheme => scheme.Key == key);
        }
    }
}
