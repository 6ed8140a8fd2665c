/*
 * Supplies the "Basic shapes" toolbox category: it gives the category key, caption, priority and
 * localization section, and fills the category with plain two-dimensional shapes. CreateElements
 * builds one preconfigured prototype instance per entry, so each toolbox item carries its own size
 * and settings. Items using a two-argument Localize call pass an English caption together with the
 * key; one-argument calls pass only the key.
 */
using System.Linq.Expressions;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Provides toolbox elements for basic shapes
	/// </summary>
	public class BasicToolBoxBuilder : ToolboxBuilderBase
	{
		
		/// <summary>
		/// Gets the category caption
		/// </summary>
		protected override string GetCategoryCaption()
		{
			return Localize("BasicShapes", "Basic shapes");
		}

		/// <summary>
		/// Gets the category name
		/// </summary>
		protected override string GetCategoryName()
		{
			// The non-localized key of the category; the caption returned just above is built from
			// this same key.
			return "BasicShapes";
		}

		/// <summary>
		/// Gets the priority
		/// </summary>
		public override int Priority
		{
			// The shown builders use 1000 (basic), 1003 (blocks) and 2000 (text).
			get { return 1000; }
		}

		/// <summary>
		/// Gets the section name for the localized elements
		/// </summary>
		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams";
		}

		/// <summary>
		/// Creates the shapes
		/// </summary>
		protected override void CreateElements()
		{
			// Square prototypes use 32 by 32; rectangular ones use 40 by 32, slightly wider than
			// tall.
			var square = new Vector2D(32, 32);
			var rectangle = new Vector2D(40, 32);
			// Setting AbsoluteCornerRadius to 0 makes this the sharp-cornered rectangle; the
			// "Rounded rectangle" entry below leaves the radius at the block's own default.
			AddItem(Localize("Rectangle"), new RectangleBlock { Size = rectangle, AbsoluteCornerRadius = 0 });
			// Two more "Rectangle" entries come from SectionedRectangleBlock.Build with 2 and 3
			// sections, so three items share the same caption.
			AddItem(Localize("Rectangle"), SectionedRectangleBlock.Build(rectangle, "Normal", 2));
			AddItem(Localize("Rectangle"), SectionedRectangleBlock.Build(rectangle, "Normal", 3));
			AddItem(Localize("RoundedRectangle", "Rounded rectangle"), new RectangleBlock { Size = rectangle });
			AddItem(Localize("Square"), new AdvancedShapes.Square { Size = square });
			AddItem(Localize("Diamond"), new AdvancedShapes.Diamond { Size = square });
			AddItem(Localize("Ellipse"), new EllipseBlock { Size = rectangle });
			AddItem(Localize("Circle"), new AdvancedShapes.Circle { Size = square });
			AddItem(Localize("Star"), new AdvancedShapes.Star { Size = square });
			AddItem(Localize("NGon", "N-Gon"), new AdvancedShapes.NGon { Size = square });
			// The ring band is fixed at 10 units rather than scaling with the 32 by 32 size; the
			// donut slice below uses the same width.
			AddItem(Localize("Ring"), new AdvancedShapes.Ring { Size = square, AbsoluteWidth = 10 });
			AddItem(Localize("Arc"), new AdvancedShapes.Arc { Size = square });
			AddItem(Localize("PieSlice","Pie slice"), new AdvancedShapes.PieSlice { Size = square });

			AddItem(Localize("DonutSlice","Donut slice"), new AdvancedShapes.DonutSlice { Size = square, AbsoluteWidth=10 });
			AddItem(Localize("Gear","Gear"), new AdvancedShapes.Gear { Size = square });
			// One Triangle type serves both entries; IsRight picks the right-angled form.
			AddItem(Localize("Triangle"), new AdvancedShapes.Triangle { Size = rectangle, IsRight = false});
			AddItem(Localize("RightTriangle","Right triangle"), new AdvancedShapes.Triangle { Size = rectangle, IsRight = true });
			AddItem(Localize("Parallelogram"), new AdvancedShapes.Parallelogram { Size = rectangle });
			AddItem(Localize("Trapezium"), new AdvancedShapes.Trapezium { Size = rectangle });
			AddItem(Localize("Pentagon"), new AdvancedShapes.Pentagon { Size = square });
			AddItem(Localize("Hexagon"), new AdvancedShapes.Hexagon { Size = square });
			AddItem(Localize("Heptagon"), new AdvancedShapes.Heptagon { Size = square });
			AddItem(Localize("Octagon"), new AdvancedShapes.Octagon { Size = square });
			AddItem(Localize("QuarterEllipse","Quarter ellipse"), new AdvancedShapes.QuarterEllipse { Size = square });
		}
	}
}
