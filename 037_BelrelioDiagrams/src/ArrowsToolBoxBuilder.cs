/*
 * Fills the "ArrowConnections" toolbox category with preconfigured elements: twelve straight
 * AdvancedArrow items, six BentArrow variants and two Bezier spline connections. CreateElements
 * builds each element with fixed coordinates and hands it to AddItem with a localized caption. The
 * category name, caption, localization section and priority come from the other overrides.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class ArrowsToolBoxBuilder : ToolboxBuilderBase
    {
        protected override String GetCategoryCaption()
        {
            return Localize("ArrowConnections", "Arrow connections");
        }

        protected override String GetCategoryName()
        {
            // This untranslated name is also the key used to localize the caption in
            // GetCategoryCaption.
            return "ArrowConnections";
        }

        public override int Priority
        {
            get
            {
                return 1001;
            }
        }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams";
        }

        /// <summary>
        /// Builds one straight arrow from (2,16) to (46,16), 44 units long and 4 wide, with cap
        /// control point (8,8); only the start and end cap kinds vary between items.
        /// </summary>
        private void AddArrow(String caption, AdvancedArrowCapKind startCapKind, AdvancedArrowCapKind endCapKind)
        {
            String itemCaption = caption;
            AdvancedArrow arrow = new AdvancedArrow
            {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 16),
                StartCapKind = startCapKind,
                EndCapKind = endCapKind,
                Width = 4,
                CapControlPoint = new Vector2D(8, 8)
            };
            AddItem(itemCaption, arrow);
        }

        protected override void CreateElements()
        {
            // Items come in pairs that share a start cap kind: the first has no end cap, the
            // second ends with the backward form of that cap, which is BackwardArrow for both the
            // Arrow pair and the BackwardArrow pair.
            AddArrow(Localize("Arrow"), AdvancedArrowCapKind.Arrow, AdvancedArrowCapKind.None);
            AddArrow(Localize("Arrow2", "Arrow 2"), AdvancedArrowCapKind.Arrow, AdvancedArrowCapKind.BackwardArrow);
            AddArrow(Localize("DoubleArrow", "Double arrow"), AdvancedArrowCapKind.BackwardArrow, AdvancedArrowCapKind.None);
            AddArrow(Localize("DoubleArrow2", "Double arrow 2"), AdvancedArrowCapKind.BackwardArrow, AdvancedArrowCapKind.BackwardArrow);
            AddArrow(Localize("DartArrow", "Dart arrow"), AdvancedArrowCapKind.DartArrow, AdvancedArrowCapKind.None);
            AddArrow(Localize("DartArrow2", "Dart arrow 2"), AdvancedArrowCapKind.DartArrow, AdvancedArrowCapKind.BackwardDartArrow);
            AddArrow(Localize("JagArrow", "Jag arrow"), AdvancedArrowCapKind.JagArrow, AdvancedArrowCapKind.None);
            AddArrow(Localize("JagArrow2", "Jag arrow 2"), AdvancedArrowCapKind.JagArrow, AdvancedArrowCapKind.BackwardJagArrow);
            AddArrow(Localize("ExpandingArrow", "Expanding arrow"), AdvancedArrowCapKind.Expanding, AdvancedArrowCapKind.None);
            AddArrow(Localize("ExpandingArrow2", "Expanding arrow 2"), AdvancedArrowCapKind.Expanding, AdvancedArrowCapKind.BackwardExpanding);
            AddArrow(Localize("ConstrictingArrow", "Constricting arrow"), AdvancedArrowCapKind.Constricting, AdvancedArrowCapKind.None);
            AddArrow(Localize("ConstrictingArrow2", "Constricting arrow 2"), AdvancedArrowCapKind.Constricting, AdvancedArrowCapKind.BackwardConstricting);

            // All six bent arrows share start (2,16), end (46,30) and control point (25,8) and
            // differ only in DoubleSided, IsRound and IsConstriction: the first four are
            // one-sided, and the last two are double-sided.
            String bentCaption = Localize("BentArrow", "Bent arrow");
            BentArrow bentArrow = new BentArrow
            {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ActualControlPoint = new Vector2D(25, 8),
                DoubleSided = false,
            };
            AddItem(bentCaption, bentArrow);

            String roundBentCaption = Localize("RoundBentArrow", "Round bent arrow");
            BentArrow roundBentArrow = new BentArrow
            {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ActualControlPoint = new Vector2D(25, 8),
                DoubleSided = false,
                IsRound = true
            };
            AddItem(roundBentCaption, roundBentArrow);

            String constrictingBentCaption = Localize("ConstrictingBentArrow", "Constricting bent arrow");
            BentArrow constrictingBentArrow = new BentArrow
            {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ActualControlPoint = new Vector2D(25, 8),
                DoubleSided = false,
                IsConstriction = true,
            };
            AddItem(constrictingBentCaption, constrictingBentArrow);

            String constrictingRoundBentCaption = Localize("ConstrictingRoundBentArrow", "Constricting round bent arrow");
            // Sets both IsRound and IsConstriction while staying one-sided.
            BentArrow constrictingRoundBentArrow = new BentArrow
            {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ActualControlPoint = new Vector2D(25, 8),
                DoubleSided = false,
                IsRound = true,
                IsConstriction = true
            };
            AddItem(constrictingRoundBentCaption, constrictingRoundBentArrow);

            String doubleBentCaption = Localize("DoubleBentArrow", "Double bent arrow");
            BentArrow doubleBentArrow = new BentArrow
            {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ActualControlPoint = new Vector2D(25, 8),
                DoubleSided = true,
            };
            AddItem(doubleBentCaption, doubleBentArrow);

            String doubleRoundBentCaption = Localize("DoubleRoundBentArrow", "Double round bent arrow");
            // Double-sided and rounded; IsConstriction is left at its default.
            BentArrow doubleRoundBentArrow = new BentArrow
            {
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ActualControlPoint = new Vector2D(25, 8),
                DoubleSided = true,
                IsRound = true
            };
            AddItem(doubleRoundBentCaption, doubleRoundBentArrow);

            
            //Спложные стрелки
            String quadraticCaption = Localize("QuadraticSplineArrow", "Quadratic spline arrow");
            // Both splines use the "Connection" style and the bent arrows' end points; the
            // quadratic one uses the single control point (15,40), the cubic one uses (15,30) and
            // (35,5), which lie on opposite sides of the line between the ends.
            QuadraticBezierConnection quadraticConnection = new QuadraticBezierConnection
            {
                StyleName = "Connection",
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ControlPoint = new Vector2D(15, 40)
            };
            AddItem(quadraticCaption, quadraticConnection);

            String cubicCaption = Localize("CubicSplineArrow", "Cubic spline arrow");
            CubicBezierConnection cubicConnection = new CubicBezierConnection
            {
                StyleName = "Connection",
                StartPoint = new Vector2D(2, 16),
                EndPoint = new Vector2D(46, 30),
                ControlPoint1 = new Vector2D(15, 30),
                ControlPoint2 = new Vector2D(35, 5)
            };
            AddItem(cubicCaption, cubicConnection);
        }
    }
}
