/*
 * Registers a toolbox category of block-style arrow shapes. Each override supplies the category's
 * caption, name, priority and localization section. CreateElements builds one preconfigured
 * prototype per toolbox entry and hands it to AddItem together with its localized caption.
 */
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class ArrowShapesToolBoxBuilder : ToolboxBuilderBase
    {
        #region Properties

        protected override string GetCategoryCaption()
        {
            return Localize("ArrowShapes", "Arrow shapes");
        }

        protected override string GetCategoryName()
        {
            return "ArrowShapes";
        }

        public override int Priority => 1002;

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams";
        }

        #endregion

        #region Methods

        protected override void CreateElements()
        {
            // Three reusable sizes: square 32x32 for most arrows, a taller 32x42 used only by the
            // U-type arrow, and a wide 48x24 used by the double callout and the double arrow.
            Vector2D defaultSize = new Vector2D(32, 32);
            Vector2D defaultVerticalSize = new Vector2D(32, 42);
            Vector2D defaultHorizontalSize = new Vector2D(48, 24);
            AddItem(Localize("FatArrow", "Fat arrow"), new ArrowShapeFat() { Size = defaultSize });
            AddItem(Localize("CalloutSingleArrow", "Callout single arrow"), new ArrowShapeSingleCallout() { Size = defaultSize });
            // The same ArrowShapeCallout type yields both the double and the quad entries; only
            // CalloutKind and Size differ between them.
            AddItem(Localize("CalloutDoubleArrow", "Callout double arrow"), new ArrowShapeCallout() { Size = defaultHorizontalSize, CalloutKind = ArrowShapeCalloutKind.Double });
            AddItem(Localize("CalloutQuadArrow", "Callout quad arrow"), new ArrowShapeCallout() { Size = defaultSize, CalloutKind = ArrowShapeCalloutKind.Quad });
            // ActualEndCount is the only difference between the triple (3) and quad (4) entries
            // built from ArrowShapeMulti.
            AddItem(Localize("TripleArrow", "Triple arrow"), new ArrowShapeMulti() { Size = defaultSize, ActualEndCount = 3 });
            AddItem(Localize("QuadArrow", "Quad arrow"), new ArrowShapeMulti() { Size = defaultSize, ActualEndCount = 4 });
            AddItem(Localize("UtypeArrow", "U-type arrow"), new ArrowShapeUType() { Size = defaultVerticalSize });
            AddItem(Localize("StypeArrow", "S-type arrow"), new ArrowShapeSType() { Size = defaultSize });
            AddItem(Localize("ShortArcArrow", "Short arc arrow"), new ArrowShapeShortArc() { Size = defaultSize });
            AddItem(Localize("DoubleArrow", "Double arrow"), new ArrowShapeDouble() { Size = defaultHorizontalSize });
            AddItem(Localize("BigArcArrow", "Big arc arrow"), new ArrowShapeBigArc() { Size = defaultSize });
            // Same type and size as the entry above, set apart only by DoubleSided = true.
            AddItem(Localize("BigArcDoubleArrow", "Big arc double arrow"), new ArrowShapeBigArc() { Size = defaultSize, DoubleSided = true });
            // Adds one entry per kind returned by BuildKindList, all sharing the caption "Curved
            // arrow" and the 32x32 size, so the toolbox gains as many curved items as that list
            // holds.
            foreach (var kind in ArrowShapeCurved.BuildKindList())
                AddItem(Localize("CurvedArrow", "Curved arrow"), new ArrowShapeCurved() { Size = defaultSize, CurvedKind = kind });
            AddItem(Localize("ChevronArrow", "Chevron arrow"), new ArrowShapeChevron() { Size = defaultSize });
            AddItem(Localize("TriangleArrow", "Triangle arrow"), new ArrowShapeTriangle() { Size = defaultSize });
        }

        #endregion
    }
}
