/*
 * Builds the "Arrow shapes" toolbox category by overriding the hooks of ToolboxBuilderBase: fixed
 * category name, localized caption, priority and localization section. CreateElements makes one
 * preconfigured arrow shape instance per toolbox entry and hands it to AddItem with a localized
 * caption. Each shape gets one of three preset sizes. Shape classes that cover several variants
 * are configured through their own properties after creation.
 */
using Belrelio.Drawing;
using System;
using Belrelio;
using Belrelio.Diagrams.AdvancedShapes;

namespace Belrelio.Diagrams
{
    public class ArrowShapesToolBoxBuilder : ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("ArrowShapes", "Arrow shapes");
        }

        protected override string GetCategoryName()
        {
            return "ArrowShapes";
        }

        /// <summary>
        /// One higher than the 1001 used by the arrow connections builder.
        /// </summary>
        public override int Priority
        {
            get { return 1002; }
        }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams";
        }

        /// <summary>
        /// Every entry gets a freshly created shape object, so no two toolbox items share an
        /// instance.
        /// </summary>
        protected override void CreateElements()
        {
            // Square default size for most shapes.
            Vector2D size = new Vector2D(32, 32);
            // Taller size, used only for the U-type arrow.
            Vector2D bigSize = new Vector2D(32, 42);
            // Wide, flat size, used for the double callout and the plain double arrow.
            Vector2D lineSize = new Vector2D(48, 24);

            string caption;
            // Typed as the common base so Size can be assigned uniformly; subtype-only properties
            // need a cast.
            ArrowShapeBase arrow;

            caption = Localize("FatArrow", "Fat arrow");
            arrow = new ArrowShapeFat();
            arrow.Size = size;
            AddItem(caption, arrow);

            caption = Localize("CalloutSingleArrow", "Callout single arrow");
            arrow = new ArrowShapeSingleCallout();
            arrow.Size = size;
            AddItem(caption, arrow);

            caption = Localize("CalloutDoubleArrow", "Callout double arrow");

            // ArrowShapeCallout covers both the double and the quad callout entries, chosen by
            // CalloutKind.
            arrow = new ArrowShapeCallout();
            arrow.Size = lineSize;
            ((ArrowShapeCallout)arrow).CalloutKind = ArrowShapeCalloutKind.Double;
            AddItem(caption, arrow);

            caption = Localize("CalloutQuadArrow", "Callout quad arrow");

            arrow = new ArrowShapeCallout();
            arrow.Size = size;
            ((ArrowShapeCallout)arrow).CalloutKind = ArrowShapeCalloutKind.Quad;
            AddItem(caption, arrow);

            caption = Localize("TripleArrow", "Triple arrow");
            // ArrowShapeMulti gives both the triple and the quad arrow, differing only in
            // ActualEndCount (3 or 4).
            arrow = new ArrowShapeMulti();
            arrow.Size = size;
            ((ArrowShapeMulti)arrow).ActualEndCount = 3;
            AddItem(caption, arrow);

            caption = Localize("QuadArrow", "Quad arrow");
            arrow = new ArrowShapeMulti();
            arrow.Size = size;
            ((ArrowShapeMulti)arrow).ActualEndCount = 4;
            AddItem(caption, arrow);

            caption = Localize("UtypeArrow", "U-type arrow");

            arrow = new ArrowShapeUType();
            arrow.Size = bigSize;
            AddItem(caption, arrow);

            caption = Localize("StypeArrow", "S-type arrow");

            arrow = new ArrowShapeSType();
            arrow.Size = size;
            AddItem(caption, arrow);

            caption = Localize("ShortArcArrow", "Short arc arrow");

            arrow = new ArrowShapeShortArc();
            arrow.Size = size;
            AddItem(caption, arrow);

            caption = Localize("DoubleArrow", "Double arrow");

            arrow = new ArrowShapeDouble();
            arrow.Size = lineSize;
            AddItem(caption, arrow);

            caption = Localize("BigArcArrow", "Big arc arrow");

            arrow = new ArrowShapeBigArc();
            arrow.Size = size;
            AddItem(caption, arrow);

            caption = Localize("BigArcDoubleArrow", "Big arc double arrow");

            // Same class as the big arc arrow above, made two-headed through DoubleSided.
            arrow = new ArrowShapeBigArc();
            arrow.Size = size;
            ((ArrowShapeBigArc)arrow).DoubleSided = true;
            AddItem(caption, arrow);

            // Adds one entry per kind returned by BuildKindList, each on a new instance with that
            // CurvedKind.
            foreach (var item in ArrowShapeCurved.BuildKindList())
            {
                // The caption does not vary with the kind, so all curved entries share the same
                // label.
                caption = Localize("CurvedArrow", "Curved arrow");

                arrow = new ArrowShapeCurved();
                arrow.Size = size;
                ((ArrowShapeCurved)arrow).CurvedKind = item;
                AddItem(caption, arrow);
            }

            caption = Localize("ChevronArrow", "Chevron arrow");

            arrow = new ArrowShapeChevron();
            arrow.Size = size;
            AddItem(caption, arrow);

            caption = Localize("TriangleArrow", "Triangle arrow");

            arrow = new ArrowShapeTriangle();
            arrow.Size = size;
            AddItem(caption, arrow);
        }
    }
}
