/*
 * Registers the blocks toolbox category, with priority 1003. CreateElements adds pseudo-3D, cross,
 * figure and symbol prototypes. The later entries set their own stroke and fill, while the earlier
 * ones keep their types' defaults.
 */
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class BlocksToolBoxBuilder : ToolboxBuilderBase
    {
        #region Properties

        protected override string GetCategoryCaption()
        {
            return Localize("Blocks");
        }

        protected override string GetCategoryName()
        {
            return "Blocks";
        }

        public override int Priority => 1003;

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams";
        }

        #endregion

        #region Methods

        protected override void CreateElements()
        {
            // Three sizes: 32x32 square, 24x32 tall and 32x24 wide. The Heart entry writes its
            // 32x32 size inline rather than using defaultSize.
            Vector2D defaultSize = new Vector2D(32, 32);
            Vector2D defaultProportionalSize = new Vector2D(24, 32);
            Vector2D defaultHorizontalSize = new Vector2D(32, 24);

            // The two pseudo-3D entries differ in ActualDepthVector, (8, -8) versus (5, -5). The
            // cross also sets RelativeRaysVector to (0.3, 0.3).
            AddItem(Localize("Cube"), new CubePseudo3DElement { Size = defaultSize, ActualDepthVector = new Vector2D(8, -8) });
            AddItem(Localize("Cross3D", "Cross 3D"), new CrossPseudo3DElement { Size = defaultSize, RelativeRaysVector = new Vector2D(0.3, 0.3), ActualDepthVector = new Vector2D(5, -5) });
            AddItem(Localize("Cross"), new Cross { Size = defaultSize });
            AddItem(Localize("GreekCross", "GreekCross"), new GreekCross { Size = defaultSize });
            AddItem(Localize("MalteseCross", "Maltese cross"), new MalteseCross { Size = defaultSize });
            AddItem(Localize("Cylinder"), new Cylinder { Size = defaultProportionalSize });
            AddItem(Localize("Cone"), new Cone { Size = defaultProportionalSize });
            AddItem(Localize("Man"), new Man { Size = defaultProportionalSize });
            AddItem(Localize("Envelope"), new Envelope { Size = defaultHorizontalSize });
            // From here on each entry sets its own Stroke and Fill. Heart and Teardrop pair a
            // solid stroke with a LinearFill from white to that same color, while Sun and Moon use
            // one solid color for both.
            AddItem(Localize("Heart"), new Heart { Size = new Vector2D(32, 32), Stroke = new SolidFill(Color.Red), Fill = new LinearFill(Color.White, Color.Red, 110) });
            AddItem(Localize("Teardrop"), new Teardrop { Size = defaultProportionalSize, Stroke = new SolidFill(Color.Blue), Fill = new LinearFill(Color.White, Color.Blue, 110) });
            AddItem(Localize("Sun"), new Sun { Size = defaultSize, Stroke = new SolidFill(Color.Yellow), Fill = new SolidFill(Color.Yellow) });
            AddItem(Localize("Moon"), new Moon { Size = defaultProportionalSize, Stroke = new SolidFill(Color.LightGray), Fill = new SolidFill(Color.LightGray) });
            // Document follows the Heart pattern, but uses ARGB colors instead of named ones.
            AddItem(Localize("Document"), new DocumentShape() { Size = defaultProportionalSize, Stroke = new SolidFill(Color.FromArgb(255, 16, 121, 255)), Fill = new LinearFill(Color.White, Color.FromArgb(255, 186, 216, 255), 110) });
        }

        #endregion
    }
}
