/*
 * Registers the basic shapes toolbox category, with priority 1000. CreateElements adds one plain
 * geometric prototype per entry, sized either 32x32 or 40x32, and passes each to AddItem with a
 * localized caption.
 */
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class BasicToolBoxBuilder : ToolboxBuilderBase
    {
        #region Properties

        protected override string GetCategoryCaption()
        {
            return Localize("BasicShapes", "Basic shapes");
        }

        protected override string GetCategoryName()
        {
            return "BasicShapes";
        }

        public override int Priority => 1000;

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams";
        }

        #endregion

        #region Methods

        protected override void CreateElements()
        {
            // Two sizes: 32x32 for entries such as Square, Circle, Star and the named polygons,
            // and 40x32 for the rectangles, ellipse, triangles, parallelogram and trapezium.
            Vector2D defaultSize = new Vector2D(32, 32);
            Vector2D defaultProportionalSize = new Vector2D(40, 32);

            // AbsoluteCornerRadius = 0 sets this rectangle apart from the "Rounded rectangle"
            // entry, which leaves the radius at RectangleBlock's default.
            AddItem(Localize("Rectangle"), new RectangleBlock { Size = defaultProportionalSize, AbsoluteCornerRadius = 0 });
            // Two more entries are built by SectionedRectangleBlock.Build with the normal style
            // and a last argument of 2 and 3. These two and the plain rectangle above all share
            // the "Rectangle" caption.
            AddItem(Localize("Rectangle"), SectionedRectangleBlock.Build(defaultProportionalSize, DrawingStyleManager.NormalStyleName, 2));
            AddItem(Localize("Rectangle"), SectionedRectangleBlock.Build(defaultProportionalSize, DrawingStyleManager.NormalStyleName, 3));
            AddItem(Localize("RoundedRectangle", "Rounded rectangle"), new RectangleBlock { Size = defaultProportionalSize });
            AddItem(Localize("Square"), new Square { Size = defaultSize });
            AddItem(Localize("Diamond"), new Diamond { Size = defaultSize });
            AddItem(Localize("Ellipse"), new EllipseBlock { Size = defaultProportionalSize });
            AddItem(Localize("Circle"), new Circle { Size = defaultSize });
            AddItem(Localize("Star"), new Star { Size = defaultSize });
            AddItem(Localize("NGon", "N-Gon"), new NGon { Size = defaultSize });
            // Ring and DonutSlice are the only entries here that set AbsoluteWidth, both to 10;
            // the other shapes keep their types' defaults apart from Size.
            AddItem(Localize("Ring"), new Ring { Size = defaultSize, AbsoluteWidth = 10 });
            AddItem(Localize("Arc"), new Arc { Size = defaultSize });
            AddItem(Localize("PieSlice", "Pie slice"), new PieSlice { Size = defaultSize });
            AddItem(Localize("DonutSlice", "Donut slice"), new DonutSlice { Size = defaultSize, AbsoluteWidth = 10 });
            AddItem(Localize("Gear", "Gear"), new Gear { Size = defaultSize });
            // A single Triangle type backs both triangle entries, and IsRight selects between
            // them.
            AddItem(Localize("Triangle"), new Triangle { Size = defaultProportionalSize, IsRight = false });
            AddItem(Localize("RightTriangle", "Right triangle"), new Triangle { Size = defaultProportionalSize, IsRight = true });
            AddItem(Localize("Parallelogram"), new Parallelogram { Size = defaultProportionalSize });
            AddItem(Localize("Trapezium"), new Trapezium { Size = defaultProportionalSize });
            AddItem(Localize("Pentagon"), new Pentagon { Size = defaultSize });
            AddItem(Localize("Hexagon"), new Hexagon { Size = defaultSize });
            AddItem(Localize("Heptagon"), new Heptagon { Size = defaultSize });
            AddItem(Localize("Octagon"), new Octagon { Size = defaultSize });
            AddItem(Localize("QuarterEllipse", "Quarter ellipse"), new QuarterEllipse { Size = defaultSize });
        }

        #endregion
    }
}
