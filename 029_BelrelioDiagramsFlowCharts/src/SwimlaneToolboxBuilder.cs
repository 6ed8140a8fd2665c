/*
 * Adds the "Swimlanes" category to the shared "FlowCharts" group with six items: horizontal and
 * vertical swimlanes, headers and separators. Each is configured in CreateElements with sizes and
 * orientations chosen so that the horizontal and vertical variants mirror each other.
 */
using System.Windows;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Represents a toolbox builder for swimlanes.
	/// </summary>
	public class SwimlaneToolboxBuilder : ToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			return Localize("FlowCharts", "Flow charts");
		}

		protected override string GetGroupName()
		{
			return "FlowCharts";
		}

		protected override string GetCategoryCaption()
		{
			return Localize("Swimlanes");
		}

		protected override string GetCategoryName()
		{
			return "Swimlanes";
		}

		public override int Priority
		{
			get
			{
				return 5001;
			}
		}

		protected override string GetLocalizeSectionName()
		{
			// Captions for this builder are looked up in the Bpmn section.
			return "Belrelio.Diagrams.FlowCharts.Bpmn";
		}

		protected override void CreateElements()
		{
			var swimlaneHorizontal = new Swimlane ();
			swimlaneHorizontal.Size = new Vector2D (32, 24);
			swimlaneHorizontal.Orientation = SwimlaneOrientation.Horizontal;
			// HeaderSize 12 matches the 12-unit thickness given to the standalone headers below.
			swimlaneHorizontal.HeaderSize = 12;
			AddItem(Localize ("SwimlaneHorizontal", "Swimlane horizontal"), swimlaneHorizontal);

			var swimlaneVertical = new Swimlane ();
			swimlaneVertical.Size = new Vector2D (24, 32);
			swimlaneVertical.Orientation = SwimlaneOrientation.Vertical;
			swimlaneVertical.HeaderSize = 12;
			AddItem(Localize ("SwimlaneVertical", "Swimlane vertical"), swimlaneVertical);

			var headerHorizontal = new SwimlaneHeader();
			// The horizontal and vertical headers swap their sides, 12 by 32 against 32 by 12,
			// just as the lanes swap 32 by 24 and 24 by 32.
			headerHorizontal.Size = new Vector2D (12, 32);
			headerHorizontal.Orientation = SwimlaneOrientation.Horizontal;
            AddItem(Localize("HeaderHorizontal", "Header horizontal"), headerHorizontal);

			var headerVertical = new SwimlaneHeader ();
			headerVertical.Size = new Vector2D (32, 12);
			headerVertical.Orientation = SwimlaneOrientation.Vertical;
			AddItem(Localize ("HeaderVertical", "Header vertical"), headerVertical);

			var separatorHorizontal = new SwimlaneSeparator ();
			// Separators are lines across a 32-unit square. The horizontal one runs at y = 16 from
			// x 0 to 32, and the vertical one at x = 16 from y 0 to 32, so each cuts the square in
			// half.
			separatorHorizontal.StartPoint = new Vector2D (0, 16);
			separatorHorizontal.EndPoint = new Vector2D (32, 16);
			AddItem(Localize ("SeparatorHorizontal", "Separator horizontal"), separatorHorizontal);

			var separatorVertical = new SwimlaneSeparator ();
			separatorVertical.StartPoint = new Vector2D (16, 0);
			separatorVertical.EndPoint = new Vector2D (16, 32);
			AddItem(Localize ("SeparatorVertical", "Separator vertical"), separatorVertical);
		}
	}
}
