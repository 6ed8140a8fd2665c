/*
 * Defines the structure toolbox category. It has the lowest offset among this document's builders
 * (10) and fills one category with rooms, then walls, then structure elements.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
	public class FloorPlanStructureToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("RoomsWallsStructure", @"Rooms, walls and structure");
		}

		protected override string GetCategoryName()
		{
			return "RoomsWallsStructure";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 10;
			}
		}

		protected override void CreateElements()
		{
			AddRooms();
			AddWalls();
			AddStructure();
		}
	}
}
