/*
 * Fills the basic shapes toolbox category with prototype elements, each paired with a caption
 * resolved through Localize in the Belrelio.Diagrams section.
 */
namespace Belrelio.Diagrams
{
    using Belrelio.Diagrams.AdvancedShapes;
    using Belrelio.Drawing;

    public class BasicToolBoxBuilder : ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            // The caption uses the same key that GetCategoryName returns, and English text is also
            // passed to Localize.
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

        protected override void CreateElements()
        {
            // Shapes meant to look regular get the 32 by 32 size; RectangleBlock, EllipseBlock,
            // both Triangle items, Parallelogram and Trapezium use 40 by 32.
            var square = new Vector2D(32, 32);
            var rect = new Vector2D(40, 32);
            // Setting AbsoluteCornerRadius to 0 is what separates this item from the next, which
            // keeps RectangleBlock's default corner radius.
            AddItem(Localize("Rectangle"), new RectangleBlock { Size = rect, AbsoluteCornerRadius = 0 });
            AddItem(Localize("RoundedRectangle", "Rounded rectangle"), new RectangleBlock { Size = rect });
            AddItem(Localize("Square"), new Square { Size = square });
            AddItem(Localize("Diamond"), new Diamond { Size = square });
            AddItem(Localize("Ellipse"), new EllipseBlock { Size = rect });
            AddItem(Localize("Circle"), new Circle { Size = square });
            AddItem(Localize("Star"), new Star { Size = square });
            AddItem(Localize("NGon", "N-Gon"), new NGon { Size = square });
            // Both triangle items share one class, and only IsRight tells them apart.
            AddItem(Localize("Triangle"), new Triangle { Size = rect, IsRight = false });
            AddItem(Localize("RightTriangle", "Right triangle"), new Triangle { Size = rect, IsRight = true });
            AddItem(Localize("Parallelogram"), new Parallelogram { Size = rect });
            AddItem(Localize("Trapezium"), new Trapezium { Size = rect });
            AddItem(Localize("Pentagon"), new Pentagon { Size = square });
            AddItem(Localize("Hexagon"), new Hexagon { Size = square });
            AddItem(Localize("Heptagon"), new Heptagon { Size = square });
            AddItem(Localize("Octagon"), new Octagon { Size = square });
            AddItem(Localize("QuarterEllipse", "Quarter ellipse"), new QuarterEllipse { Size = square });
        }

    }
}
