/*
 * Builds the "Arrow connections" toolbox category on ToolboxBuilderBase. It produces straight
 * AdvancedArrow entries through a helper, plus BentArrow variants, a lightning shape and three
 * connection types. All items are laid out within roughly a 48 by 32 area. The category hooks
 * supply name, localized caption, priority and localization section, as in the arrow shapes
 * builder.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams
{
    public class ArrowsToolBoxBuilder : ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("ArrowConnections", "Arrow connections");
        }

        protected override string GetCategoryName()
        {
            return "ArrowConnections";
        }

        /// <summary>
        /// One lower than the arrow shapes builder's 1002.
        /// </summary>
        public override int Priority
        {
            get { return 1001; }
        }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams";
        }
        /// <summary>
        /// Makes a horizontal arrow from (2,16) to (46,16) with width 4 and cap control point
        /// (8,8). Only the two cap kinds vary between calls.
        /// </summary>
        private void AddArrow(string caption, AdvancedArrowCapKind startCapKind, AdvancedArrowCapKind endCapKind)
        {
            string xcaption = caption;

            AdvancedArrow xarrow = new AdvancedArrow();
            xarrow.StartPoint = new Vector2D(2, 16);
            xarrow.EndPoint = new Vector2D(46, 16);

            xarrow.StartCapKind = startCapKind;
            xarrow.EndCapKind = endCapKind;
            xarrow.Width = 4;
            xarrow.CapControlPoint = new Vector2D(8, 8);

            AddItem(xcaption, xarrow);
        }

        /// <summary>
        /// Straight arrows come in pairs: for each start cap, one entry ends in Arrow1 and the next
        /// in Arrow2.
        /// </summary>
        protected override void CreateElements()
        {
            // Uses the single-argument Localize overload, unlike every other caption here.
            AddArrow(Localize("Arrow"), AdvancedArrowCapKind.None, AdvancedArrowCapKind.Arrow1);
            AddArrow(Localize("Arrow2", "Arrow 2"), AdvancedArrowCapKind.None, AdvancedArrowCapKind.Arrow2);

            // The double arrows use the same cap kind at both ends.
            AddArrow(Localize("DoubleArrow", "Double arrow"), AdvancedArrowCapKind.Arrow1, AdvancedArrowCapKind.Arrow1);
            AddArrow(Localize("DoubleArrow2", "Double arrow 2"), AdvancedArrowCapKind.Arrow2, AdvancedArrowCapKind.Arrow2);

            AddArrow(Localize("DartArrow", "Dart arrow"), AdvancedArrowCapKind.Dart, AdvancedArrowCapKind.Arrow1);
            AddArrow(Localize("DartArrow2", "Dart arrow 2"), AdvancedArrowCapKind.Dart, AdvancedArrowCapKind.Arrow2);

            AddArrow(Localize("JagArrow", "Jag arrow"), AdvancedArrowCapKind.Jag, AdvancedArrowCapKind.Arrow1);
            AddArrow(Localize("JagArrow2", "Jag arrow 2"), AdvancedArrowCapKind.Jag, AdvancedArrowCapKind.Arrow2);

            AddArrow(Localize("ExpandingArrow", "Expanding arrow"), AdvancedArrowCapKind.Expand, AdvancedArrowCapKind.Arrow1);
            AddArrow(Localize("ExpandingArrow2", "Expanding arrow 2"), AdvancedArrowCapKind.Expand, AdvancedArrowCapKind.Arrow2);

            AddArrow(Localize("ConstrictingArrow", "Constricting arrow"), AdvancedArrowCapKind.Constrict, AdvancedArrowCapKind.Arrow1);
            AddArrow(Localize("ConstrictingArrow2", "Constricting arrow 2"), AdvancedArrowCapKind.Constrict, AdvancedArrowCapKind.Arrow2);

            string xcaption;

            // Six BentArrow entries follow, all from (2,16) to (46,30) bent through control point
            // (25,8). They differ only in DoubleSided, IsRound and IsConstriction.
            xcaption = Localize("BentArrow", "Bent arrow");

            BentArrow xbarrow = new BentArrow();
            xbarrow.StartPoint = new Vector2D(2, 16);
            xbarrow.EndPoint = new Vector2D(46, 30);
            xbarrow.ActualControlPoint = new Vector2D(25, 8);

            xbarrow.DoubleSided = false;

            AddItem(xcaption, xbarrow);

            string roundCaption = Localize("RoundBentArrow", "Round bent arrow");

            // Round variant: IsRound set, single-sided.
            BentArrow xbarrowr = new BentArrow();
            xbarrowr.StartPoint = new Vector2D(2, 16);
            xbarrowr.EndPoint = new Vector2D(46, 30);
            xbarrowr.ActualControlPoint = new Vector2D(25, 8);

            xbarrowr.DoubleSided = false;

            xbarrowr.IsRound = true;
            AddItem(roundCaption, xbarrowr);

            string constrictingCaption = Localize("ConstrictingBentArrow", "Constricting bent arrow");

            // Constricting variant: IsConstriction set, not round.
            BentArrow xbarrowk = new BentArrow();
            xbarrowk.StartPoint = new Vector2D(2, 16);
            xbarrowk.EndPoint = new Vector2D(46, 30);
            xbarrowk.ActualControlPoint = new Vector2D(25, 8);

            xbarrowk.DoubleSided = false;

            xbarrowk.IsConstriction = true;
            AddItem(constrictingCaption, xbarrowk);



            string constrictingRoundCaption = Localize("ConstrictingRoundBentArrow", "Constricting round bent arrow");

            // Both IsRound and IsConstriction set.
            BentArrow xbarrowrr = new BentArrow();
            xbarrowrr.StartPoint = new Vector2D(2, 16);
            xbarrowrr.EndPoint = new Vector2D(46, 30);
            xbarrowrr.ActualControlPoint = new Vector2D(25, 8);

            xbarrowrr.DoubleSided = false;

            xbarrowrr.IsRound = true;
            xbarrowrr.IsConstriction = true;
            AddItem(constrictingRoundCaption, xbarrowrr);

            string xcaption2 = Localize("DoubleBentArrow", "Double bent arrow");

            // Double-sided, neither round nor constricting.
            BentArrow xbarrow2 = new BentArrow();
            xbarrow2.StartPoint = new Vector2D(2, 16);
            xbarrow2.EndPoint = new Vector2D(46, 30);
            xbarrow2.ActualControlPoint = new Vector2D(25, 8);

            xbarrow2.DoubleSided = true;

            AddItem(xcaption2, xbarrow2);

            string doubleRoundCaption = Localize("DoubleRoundBentArrow", "Double round bent arrow");

            // Double-sided and round.
            BentArrow xbarrowr2 = new BentArrow();
            xbarrowr2.StartPoint = new Vector2D(2, 16);
            xbarrowr2.EndPoint = new Vector2D(46, 30);
            xbarrowr2.ActualControlPoint = new Vector2D(25, 8);

            xbarrowr2.DoubleSided = true;

            xbarrowr2.IsRound = true;
            AddItem(doubleRoundCaption, xbarrowr2);

            string xcaption3 = Localize("LightningArrow", "Lightning arrow");

            // A shape, not a connection, spanning corner to corner from (0,0) to (48,32).
            LightningShape xlightlining2 = new LightningShape();
            xlightlining2.StartPoint = new Vector2D(0, 0);
            xlightlining2.EndPoint = new Vector2D(48, 32);

            AddItem(xcaption3, xlightlining2);

            string xcaption4 = Localize("QuadraticSplineArrow", "Quadratic spline arrow");

            // StyleName "Connection" is set only on the three connection objects at the end of
            // this method.
            QuadraticBezierConnection xquadratic = new QuadraticBezierConnection();
            xquadratic.StyleName = "Connection";
            xquadratic.StartPoint = new Vector2D(2, 16);
            xquadratic.EndPoint = new Vector2D(46, 30);
            // The control point's y of 40 exceeds both end points' y, so the curve sags below the
            // straight line between them.
            xquadratic.ControlPoint = new Vector2D(15, 40);

            AddItem(xcaption4, xquadratic);

            string xcaption5 = Localize("CubicSplineArrow", "Cubic spline arrow");

            CubicBezierConnection xcubic = new CubicBezierConnection();
            xcubic.StyleName = "Connection";
            xcubic.StartPoint = new Vector2D(2, 16);
            xcubic.EndPoint = new Vector2D(46, 30);
            // Control points on opposite sides of the chord, at (15,30) and (35,5), give an S-like
            // cubic curve.
            xcubic.ControlPoint1 = new Vector2D(15, 30);
            xcubic.ControlPoint2 = new Vector2D(35, 5);

            AddItem(xcaption5, xcubic);

            // Reuses the "LightningArrow" key, so this connection entry gets the same caption as
            // the lightning shape above.
            string xcaption6 = Localize("LightningArrow", "Lightning arrow");

            LightningConnection xlight = new LightningConnection();
            xlight.StyleName = "Connection";
            xlight.StartPoint = new Vector2D(0, 0);
            xlight.EndPoint = new Vector2D(48, 32);

            AddItem(xcaption6, xlight);
        }
    }
}
