/*
 * Registers the toolbox category of arrow connections, with priority 1001. CreateElements first
 * adds straight arrows through the AddArrow helper, which fixes the geometry so that only the two
 * cap kinds vary. It then adds bent arrows, a lightning shape and three connection types, each
 * built directly with explicit endpoints. Every prototype is passed to AddItem with its localized
 * caption.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class ArrowsToolBoxBuilder : ToolboxBuilderBase
    {
        #region Properties

        protected override string GetCategoryCaption()
        {
            return Localize("ArrowConnections", "Arrow connections");
        }

        protected override string GetCategoryName()
        {
            return "ArrowConnections";
        }

        public override int Priority => 1001;

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a straight arrow along y = 16 from x = 2 to x = 46, spanning 44 units, with width
        /// 4 and cap control point (8, 8). The startCapKind and endCapKind arguments are the only
        /// inputs that vary between the entries below.
        /// </summary>
        private void AddArrow(string caption, AdvancedArrowCapKind startCapKind, AdvancedArrowCapKind endCapKind)
        {
            AddItem(caption, new AdvancedArrow()
            {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 16),
                StartCapKind = startCapKind,
                EndCapKind = endCapKind,
                Width = 4,
                CapControlPoint = new Vector2D(8, 8)
            });
        }

        protected override void CreateElements()
        {
            // Entries come in pairs, one ending in a Common cap and one in Common2. The start cap
            // sets the variant, and the two double arrows repeat the end cap at the start.
            AddArrow(Localize("Arrow"), AdvancedArrowCapKind.Plain, AdvancedArrowCapKind.Common);
            AddArrow(Localize("Arrow2", "Arrow 2"), AdvancedArrowCapKind.Plain, AdvancedArrowCapKind.Common2);
            AddArrow(Localize("DoubleArrow", "Double arrow"), AdvancedArrowCapKind.Common, AdvancedArrowCapKind.Common);
            AddArrow(Localize("DoubleArrow2", "Double arrow 2"), AdvancedArrowCapKind.Common2, AdvancedArrowCapKind.Common2);
            AddArrow(Localize("DartArrow", "Dart arrow"), AdvancedArrowCapKind.Dart, AdvancedArrowCapKind.Common);
            AddArrow(Localize("DartArrow2", "Dart arrow 2"), AdvancedArrowCapKind.Dart, AdvancedArrowCapKind.Common2);
            AddArrow(Localize("JagArrow", "Jag arrow"), AdvancedArrowCapKind.Jag, AdvancedArrowCapKind.Common);
            AddArrow(Localize("JagArrow2", "Jag arrow 2"), AdvancedArrowCapKind.Jag, AdvancedArrowCapKind.Common2);
            AddArrow(Localize("ExpandingArrow", "Expanding arrow"), AdvancedArrowCapKind.Expansion, AdvancedArrowCapKind.Common);
            AddArrow(Localize("ExpandingArrow2", "Expanding arrow 2"), AdvancedArrowCapKind.Expansion, AdvancedArrowCapKind.Common2);
            AddArrow(Localize("ConstrictingArrow", "Constricting arrow"), AdvancedArrowCapKind.Constriction, AdvancedArrowCapKind.Common);
            AddArrow(Localize("ConstrictingArrow2", "Constricting arrow 2"), AdvancedArrowCapKind.Constriction, AdvancedArrowCapKind.Common2);

            // All six BentArrow entries share start (2, 16), end (46, 30) and control point (25,
            // 8). They differ only in IsRound, IsConstriction and DoubleSided, and any flag left
            // out keeps the type's default.
            AddItem(Localize("BentArrow", "Bent arrow"),
                new BentArrow
                {
                    StartPoint = new Vector2D(2, 16),
                    EndPoint = new Vector2D(46, 30),
                    ActualControlPoint = new Vector2D(25, 8),
                    DoubleSided = false
                });

            AddItem(Localize("RoundBentArrow", "Round bent arrow"),
                new BentArrow
                {
                    StartPoint = new Vector2D(2, 16),
                    EndPoint = new Vector2D(46, 30),
                    ActualControlPoint = new Vector2D(25, 8),
                    DoubleSided = false,
                    IsRound = true
                });

            AddItem(Localize("ConstrictingBentArrow", "Constricting bent arrow"),
                new BentArrow
                {
                    StartPoint = new Vector2D(2, 16),
                    EndPoint = new Vector2D(46, 30),
                    ActualControlPoint = new Vector2D(25, 8),
                    DoubleSided = false,
                    IsConstriction = true
                });

            AddItem(Localize("ConstrictingRoundBentArrow", "Constricting round bent arrow"),
                new BentArrow
                {
                    StartPoint = new Vector2D(2, 16),
                    EndPoint = new Vector2D(46, 30),
                    ActualControlPoint = new Vector2D(25, 8),
                    DoubleSided = false,
                    IsRound = true,
                    IsConstriction = true
                });

            // The two double-sided variants set DoubleSided = true; neither of them sets
            // IsConstriction.
            AddItem(Localize("DoubleBentArrow", "Double bent arrow"),
                new BentArrow
                {
                    StartPoint = new Vector2D(2, 16),
                    EndPoint = new Vector2D(46, 30),
                    ActualControlPoint = new Vector2D(25, 8),
                    DoubleSided = true
                });

            AddItem(Localize("DoubleRoundBentArrow", "Double round bent arrow"),
                new BentArrow
                {
                    StartPoint = new Vector2D(2, 16),
                    EndPoint = new Vector2D(46, 30),
                    ActualControlPoint = new Vector2D(25, 8),
                    DoubleSided = true,
                    IsRound = true
                });

            // LightningShape runs from (0, 0) to (48, 32) and, unlike the three connection entries
            // below, sets no style name.
            AddItem(Localize("LightningArrow", "Lightning arrow"),
                new LightningShape
                {
                    StartPoint = new Vector2D(0, 0),
                    EndPoint = new Vector2D(48, 32)
                });

            // The connection entries use the "Connection" style. The quadratic curve has a single
            // control point at (15, 40), which has a larger y than both endpoints.
            AddItem(Localize("QuadraticSplineArrow", "Quadratic spline arrow"),
                new QuadraticBezierConnection
                {
                    StyleName = "Connection",
                    StartPoint = new Vector2D(2, 16),
                    EndPoint = new Vector2D(46, 30),
                    ControlPoint = new Vector2D(15, 40)
                });

            // The cubic variant uses the same endpoints as the quadratic one but takes two control
            // points, (15, 30) and (35, 5).
            AddItem(Localize("CubicSplineArrow", "Cubic spline arrow"),
                new CubicBezierConnection
                {
                    StyleName = "Connection",
                    StartPoint = new Vector2D(2, 16),
                    EndPoint = new Vector2D(46, 30),
                    ControlPoint1 = new Vector2D(15, 30),
                    ControlPoint2 = new Vector2D(35, 5)
                });

            // Reuses the LightningShape entry's caption key, default text and endpoints, but
            // builds a LightningConnection in the "Connection" style.
            AddItem(Localize("LightningArrow", "Lightning arrow"),
                new LightningConnection
                {
                    StyleName = "Connection",
                    StartPoint = new Vector2D(0, 0),
                    EndPoint = new Vector2D(48, 32),
                });
        }

        #endregion
    }
}
