/*
 * Builds the "Mind map" toolbox group and category from sample shapes and arrows. The overridden
 * getters supply the names, the localized captions, priority 14000 and the localization section.
 * CreateElements registers each sample through AddItem, and uses AddArrow for the straight
 * AdvancedArrow variants.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	public class MindMapToolboxBuilder : ToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			return Localize("MindMap", "Mind map");
		}

		protected override string GetGroupName()
		{
			return "MindMap";
		}

		protected override string GetCategoryCaption()
		{
			return Localize("MindMap", "Mind map");
		}

		protected override string GetCategoryName()
		{
			return "MindMap";
		}

		public override int Priority
		{
			get { return 14000; }
		}

		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams.FlowCharts.MindMap";
		}

		protected override void CreateElements()
		{
			var smallRectangleSize = new Vector2D(40, 32);
			var rectangleSize = new Vector2D(48, 32);
		
			// Adds eight ellipse topics, then eight rectangle topics, all 40 by 32 and styled
			// "Node 1" to "Node 8".
			for (var n = 1; n <= 8; n++)
				AddItem(Localize("Topic"), new MindMapEllipse
				{
					Size = smallRectangleSize,
					StyleName = "Node " + n
				});
			for (var n = 1; n <= 8; n++)
				AddItem(Localize("Topic"), new MindMapRectangle
				{
					Size = smallRectangleSize,
					StyleName = "Node " + n
				});

			// The note sets a 48 by 32 size and no StyleName, while the three callouts below set
			// only a style.
			AddItem(Localize("Note"), new MindMapNote
            {
                Size = rectangleSize
            });

			AddItem(Localize("RectangleCallout", "Rectangle callout"), new MindMapRectangleCallout
			{
				StyleName = "Node 1"
			});

			AddItem(Localize("CloudCallout", "Cloud callout"), new MindMapCloudCallout
			{
				StyleName = "Node 2"
			});

			AddItem(Localize("EllipseCallout", "Ellipse callout"), new MindMapEllipseCallout
			{
				StyleName = "Node 3"
			});

			// Six straight arrows vary the start cap and all keep a CommonArrow end. The last
			// argument picks the styles "Node 1" to "Node 6".
			AddArrow(Localize("Arrow"), AdvancedArrowCapKind.None, AdvancedArrowCapKind.CommonArrow, 1);
			AddArrow(Localize("DoubleArrow", "Double arrow"), AdvancedArrowCapKind.CommonArrow, AdvancedArrowCapKind.CommonArrow, 2);
			AddArrow(Localize("DartArrow", "Dart arrow"), AdvancedArrowCapKind.DartArrow, AdvancedArrowCapKind.CommonArrow, 3);
			AddArrow(Localize("JagArrow", "Jag arrow"), AdvancedArrowCapKind.JagArrow, AdvancedArrowCapKind.CommonArrow, 4);
			AddArrow(Localize("ExpandingArrow", "Expanding arrow"), AdvancedArrowCapKind.ExpandingArrow, AdvancedArrowCapKind.CommonArrow, 5);
			AddArrow(Localize("ConstrictingArrow", "Constricting arrow"), AdvancedArrowCapKind.ConstrictingArrow, AdvancedArrowCapKind.CommonArrow, 6);

			// All three bent arrows share the same start, end and control points and IsRound. They
			// differ only in IsConstriction, DoubleSided and style.
			AddItem(Localize("BentArrow", "Bent arrow"), new BentArrow
			{
				StartPoint = new Vector2D(2, 16),
				EndPoint = new Vector2D(46, 30),
				ActualControlPoint = new Vector2D(25, 8),
				DoubleSided = false,
				IsRound = true,
				StyleName = "Node 7"
			});

			AddItem(Localize("ConstrictingBentArrow", "Constricting bent arrow"), new BentArrow
			{
				StartPoint = new Vector2D(2, 16),
				EndPoint = new Vector2D(46, 30),
				ActualControlPoint = new Vector2D(25, 8),
				DoubleSided = false,
				IsRound = true,
				IsConstriction = true,
				StyleName = "Node 8"
			});

			AddItem(Localize("DoubleBentArrow", "Double bent arrow"), new BentArrow
			{
				StartPoint = new Vector2D(2, 16),
				EndPoint = new Vector2D(46, 30),
				ActualControlPoint = new Vector2D(25, 8),
				DoubleSided = true,
				IsRound = true,
				StyleName = "Node 1"
			});

		}

		/// <summary>
		/// Makes a horizontal AdvancedArrow from (2,16) to (46,16), 4 wide, with its cap control
		/// point at (8,8). A nodeNumber of 3 gives the style "Node 3".
		/// </summary>
		private void AddArrow(string caption, AdvancedArrowCapKind startCapKind, AdvancedArrowCapKind endCapKind, int nodeNumber)
		{
			AddItem(caption, new AdvancedArrow
			{
				StartPoint = new Vector2D(2, 16),
				EndPoint = new Vector2D(46, 16),
				StartCapKind = startCapKind,
				EndCapKind = endCapKind,
				Width = 4,
				CapControlPoint = new Vector2D(8, 8),
				StyleName = "Node " + nodeNumber
			});
		}
	}
}
