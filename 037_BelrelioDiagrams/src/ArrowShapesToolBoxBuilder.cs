/*
 * Fills the arrow shapes toolbox category with preset arrow elements. Each caption comes from
 * Localize, using a key plus English fallback text, within the Belrelio.Diagrams section. The
 * overrides give the base the category name, caption, localization section and priority.
 * CreateElements adds the items in the order listed.
 */
#region

using System;

using Belrelio;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;


#endregion

namespace Belrelio.Diagrams
	{
	/// <summary>
	/// Build ToolBox for predefined arrow shapes
	/// </summary>
	public class ArrowShapesToolBoxBuilder : ToolboxBuilderBase
		{
		#region Protected 

		/// <summary>
		/// Get category caption
		/// </summary>
		protected override string GetCategoryCaption()
			{
			return Localize( "ArrowShapes", "Arrow shapes" );
			}

		/// <summary>
		/// Get category name
		/// </summary>
		protected override string GetCategoryName()
			{
			return "ArrowShapes";
			}

		/// <summary>
		/// Priority of tool box
		/// </summary>
		public override int Priority
			{
			// The blocks builder uses 1003, so the two builders differ by one.
			get { return 1002; }
			}

		/// <summary>
		/// Get localize section name
		/// </summary>
		protected override string GetLocalizeSectionName()
			{
			return "Belrelio.Diagrams";
			}

		/// <summary>
		/// Create element
		/// </summary>
		protected override void CreateElements()
			{
			//
			// Default element size
			//
			Vector2D size1 = new Vector2D( 32, 32 );
			// size1 is square; size2 (32x42) is used only for the U-type arrow, and size3 (48x24)
			// only for the callout double arrow and the double arrow.
			Vector2D size2 = new Vector2D( 32, 42 );
			Vector2D size3 = new Vector2D( 48, 24 );

			//
			// Callout arrow
			//
			AddItem( Localize( "FatArrow", "Fat arrow" ), new ArrowShapeFat {Size = size1} );
			AddItem( Localize( "CalloutSingleArrow", "Callout single arrow" ), new ArrowShapeSingleCallout {Size = size1} );

			// One ArrowShapeCallout type gives both the double and the quad callout items, which
			// differ only in CalloutKind and size.
			var arrow = new ArrowShapeCallout {Size = size3, CalloutKind = ArrowShapeCalloutKind.DoubleArrow};
			AddItem( Localize( "CalloutDoubleArrow", "Callout double arrow" ), arrow );

			arrow = new ArrowShapeCallout {Size = size1, CalloutKind = ArrowShapeCalloutKind.QuadArrow};
			AddItem( Localize( "CalloutQuadArrow", "Callout quad arrow" ), arrow );

			//
			// Multi arrow
			//
			var mArrow = new ArrowShapeMulti {Size = size1, ActualEndCount = 3};
			// ActualEndCount sets the number of ends: 3 here and 4 for the quad arrow below.
			AddItem( Localize( "TripleArrow", "Triple arrow" ), mArrow );

			mArrow = new ArrowShapeMulti {Size = size1, ActualEndCount = 4};
			AddItem( Localize( "QuadArrow", "Quad arrow" ), mArrow );

			//
			// Other arrow shape
			//
			AddItem( Localize( "UtypeArrow", "U-type arrow" ), new ArrowShapeUType() {Size = size2} );
			AddItem( Localize( "StypeArrow", "S-type arrow" ), new ArrowShapeSType() {Size = size1} );
			AddItem( Localize( "ShortArcArrow", "Short arc arrow" ), new ArrowShapeShortArc() {Size = size1} );
			AddItem( Localize( "DoubleArrow", "Double arrow" ), new ArrowShapeDouble() {Size = size3} );
			AddItem( Localize( "BigArcArrow", "Big arc arrow" ), new ArrowShapeBigArc() {Size = size1} );

			// This is a second big arc item, the same as the one above but with DoubleSided set.
			var bigArc = new ArrowShapeBigArc() {Size = size1, DoubleSided = true};
			AddItem( Localize( "BigArcDoubleArrow", "Big arc double arrow" ), bigArc );

			// One item is added for each kind BuildKindList returns. All of them share the "Curved
			// arrow" caption, so only CurvedKind tells them apart.
			foreach( var kind in ArrowShapeCurved.BuildKindList() )
				{
				var curved = new ArrowShapeCurved() {Size = size1, CurvedKind = kind};
				AddItem( Localize( "CurvedArrow", "Curved arrow" ), curved );
				}

			AddItem( Localize( "ChevronArrow", "Chevron arrow" ), new ArrowShapeChevron() {Size = size1} );
			AddItem( Localize( "TriangleArrow", "Triangle arrow" ), new ArrowShapeTriangle() {Size = size1} );
			}

		#endregion
		}
	}
