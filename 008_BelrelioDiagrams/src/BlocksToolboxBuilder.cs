/*
 * Supplies the "Blocks" toolbox category: pseudo-3D solids, crosses, and a set of pictorial
 * shapes. It follows the same override pattern as the basic-shapes builder, with priority 1003.
 * Several entries set their own Stroke and Fill, so these prototypes carry colours rather than
 * relying on a style.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Provides building of the toolbox for 3d blocks
	/// </summary>
	public class BlocksToolBoxBuilder : ToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Blocks");
		}

		protected override string GetCategoryName()
		{
			return "Blocks";
		}

		public override int Priority
		{
			get { return 1003; }
		}

		/// <summary>
		/// Gets the section name for the localized elements
		/// </summary>
		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams";
		}

		protected override void CreateElements()
		{
			// There are three base sizes: 32 by 32, 24 by 32 (taller than wide) and 32 by 24
			// (wider than tall, used only for the envelope).
			var square = new Vector2D(32, 32);
			var rectangle = new Vector2D(24, 32);
			var horizontalRectangle = new Vector2D(32, 24);
			// The cube's depth is given as an absolute vector of 8 and -8 rather than as a
			// fraction of its size.
			AddItem(Localize("Cube"), new AdvancedShapes.CubePseudo3DElement { Size = square, ActualDepthVector = new Vector2D(8, -8) });
			// The 3D cross uses a relative ray thickness of 0.3 of the size on each axis and a
			// smaller depth vector than the cube.
			AddItem(Localize("Cross3D","Cross 3D"),
				new AdvancedShapes.CrossPseudo3DElement()
				                         	{
				                         		Size = square,
				                         		RelativeRaysVector = new Vector2D(0.3, 0.3),
				                         		ActualDepthVector = new Vector2D(5,-5)
				                         	});
			AddItem(Localize("Cross"), new AdvancedShapes.Cross { Size = square });
			AddItem(Localize("GreekCross","GreekCross"), new AdvancedShapes.GreekCross { Size = square });
			AddItem(Localize("MalteseCross","Maltese cross"), new AdvancedShapes.MalteseCross { Size = square });
			AddItem(Localize("Cylinder"), new AdvancedShapes.Cylinder { Size = rectangle });
			AddItem(Localize("Cone"), new AdvancedShapes.Cone { Size = rectangle });
			AddItem(Localize("Man"), new AdvancedShapes.Man { Size = rectangle });
			AddItem(Localize("Envelope"), new AdvancedShapes.Envelope { Size = horizontalRectangle });

			// The heart writes its 32 by 32 size literally; this equals the square variable. It
			// uses a red outline with a white-to-red linear fill.
			AddItem(Localize("Heart"), new AdvancedShapes.Heart { Size = new Vector2D(32,32), Stroke = new SolidFill(Color.Red), Fill = new LinearFill(Color.White, Color.Red, 110) });
			AddItem(Localize("Teardrop"), new AdvancedShapes.Teardrop { Size = rectangle, Stroke = new SolidFill(Color.Blue), Fill = new LinearFill(Color.White, Color.Blue, 110) });
			AddItem(Localize("Sun"), new AdvancedShapes.Sun { Size = square, Stroke = new SolidFill(Color.Yellow), Fill = new SolidFill(Color.Yellow) });
			AddItem(Localize("Moon"), new AdvancedShapes.Moon { Size = rectangle, Stroke = new SolidFill(Color.LightGray), Fill = new SolidFill(Color.LightGray) });
			// The document shape uses an explicit ARGB blue outline and a white-to-light-blue
			// gradient, with the same gradient argument as the other filled entries.
			AddItem(Localize("Document"), new AdvancedShapes.DocumentShape { Size = rectangle, Stroke = new SolidFill(Color.FromArgb(255, 16, 121, 255)), Fill = new LinearFill(Color.White, Color.FromArgb(255, 186, 216, 255), 110) });
		}
	}
}
