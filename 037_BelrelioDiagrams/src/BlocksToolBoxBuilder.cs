/*
 * Fills the blocks toolbox category with preset shapes, each created at a small default size and
 * captioned through Localize, most of them by key alone. The heart, teardrop, sun, moon and
 * document items also get a preset stroke and fill before they are added. The overrides give the
 * base the category name, caption, localization section and priority.
 */
#region


using Belrelio;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;

using System.Windows.Media;
using System.Windows;

#endregion

namespace Belrelio.Diagrams
	{
	/// <summary>
	/// Build ToolBox for predefined block shapes
	/// </summary>
	public class BlocksToolBoxBuilder : ToolboxBuilderBase
		{
		#region Protected 

		/// <summary>
		/// Get category caption
		/// </summary>
		protected override string GetCategoryCaption()
			{
			// Only a key is passed here, with no English fallback text as the arrow builder uses.
			return Localize( "Blocks" );
			}

		/// <summary>
		/// Get category name
		/// </summary>
		protected override string GetCategoryName()
			{
			return "Blocks";
			}

		/// <summary>
		/// Priority of tool box
		/// </summary>
		public override int Priority
			{
			// One above the arrow shapes builder's 1003.
			get { return 1003; }
			}

		/// <summary>
		/// Get localize section name
		/// </summary>
		protected override string GetLocalizeSectionName()
			{
			return "Belrelio.Diagrams";
			}

		/// <summary>
		/// Create elements
		/// </summary>
		protected override void CreateElements()
			{
			//
			// Default element size
			//
			Vector2D size1 = new Vector2D( 32, 32 );
			// size2a (24x32) is used for the cylinder, cone, man, teardrop, moon and document;
			// size2b (32x24) is used only for the envelope.
			Vector2D size2a = new Vector2D( 24, 32 );
			Vector2D size2b = new Vector2D( 32, 24 );

			//
			// Cube
			//

			AddItem
			(
				Localize( "Cube" ),
				new CubePseudo3DElement { Size = size1, ActualDepthVector = new Vector2D( 8, -8 ) }
			);

			//
			// Ring
			//
			AddItem
				(
					Localize( "Ring" ),
					new Ring { Size = size1, AbsoluteWidth = 10 }
				);

			//
			// Cross3D
			//
			AddItem
			(
				Localize( "Cross3D", "Cross 3D" ),
				new CrossPseudo3DElement { Size = size1, RelativeRaysVector = new Vector2D( 0.3, 0.3 ), ActualDepthVector = new Vector2D( 5, -5 ) }
			);

			//
			// Cross
			//
			AddItem
			(
				Localize( "Cross" ),
				new Cross { Size = size1 }
			);

			//
			// GreekCross
			//
			AddItem
			(
				Localize( "GreekCross", "GreekCross" ),
				new GreekCross { Size = size1 }
			);
			//
			// MalteseCross
			//
			AddItem
			(
				Localize( "MalteseCross", "Maltese cross" ),
				new MalteseCross { Size = size1 }
			);

			//
			// Cylinder
			//
			AddItem
			(
				Localize( "Cylinder" ),
				new Cylinder { Size = size2a }
			);

			//
			// Cone
			//
			AddItem
			(
				Localize( "Cone" ),
				new Cone { Size = size2a }
			);

			//
			// Man
			//
			AddItem
			(
				Localize( "Man" ),
				new Man { Size = size2a }
			);

			//
			// Envelope
			//
			AddItem
			(
				Localize( "Envelope" ),
				new Envelope { Size = size2b }
			);

			//
			// Heart
			//
			var heart = new Heart() { Size = new Size( 32, 32 ) };
			// The heart gets a red outline and a LinearFill gradient that runs from white to red.
			heart.Stroke = new SolidFill( Colors.Red );
			heart.Fill = new LinearFill( Colors.White, Colors.Red, 110 );
			AddItem
			(
				Localize( "Heart" ),
				heart
			);

			//
			// Teardrop
			//
			var night = new Teardrop { Size = size2a };
			// This uses the same pattern as the heart, with blue in place of red.
			night.Stroke = new SolidFill( Colors.Blue );
			night.Fill = new LinearFill( Colors.White, Colors.Blue, 110 );
			AddItem
			(
				Localize( "Teardrop" ),
				night
			);

			//
			// Sun
			//
			var sun = new Sun() { Size = size1 };
			// Stroke and fill use the same yellow, so the outline does not stand out from the
			// body.
			sun.Stroke = new SolidFill( Colors.Yellow );
			sun.Fill = new SolidFill( Colors.Yellow );
			AddItem
			(
				Localize( "Sun" ),
				sun
			);

			//
			// Moon
			//
			var moon = new Moon() { Size = size2a };
			// As with the sun, stroke and fill share one color, here light gray.
			moon.Stroke = new SolidFill( Colors.LightGray );
			moon.Fill = new SolidFill( Colors.LightGray );
			AddItem
			(
				Localize( "Moon" ),
				moon
			);

			//
			// Document
			//
			var doc = new DocumentShape() { Size = size2a };
			// The stroke and gradient end use explicit ARGB colors, each with alpha 255, which is
			// fully opaque.
			doc.Stroke = new SolidFill( Color.FromArgb( (byte)255, (byte)16, (byte)121, (byte)255 ) );
			doc.Fill = new LinearFill( Colors.White, Color.FromArgb( (byte)255, (byte)186, (byte)216, (byte)255 ), 110 );
			AddItem
			(
				Localize( "Document" ),
				doc
			);
			}
			#endregion
		}
	}
