/*
 * Defines one toolbox category per floor-plan item group, each by subclassing
 * FloorPlanToolboxBuilderBase and filling in four hooks. Each class returns a fixed category name,
 * a caption looked up through Localize under that same name, a Priority offset from the base
 * value, and a CreateElements body that calls one or more inherited AddXxx helpers. The classes
 * share no state; calls into these hooks come from outside them. Apart from name and helper, the
 * classes differ only in Priority offsets: structure 10, doors 20, windows 30, dimensioning 35,
 * then the furniture groups 41 through 56.
 */
namespace Belrelio.Diagrams.FloorPlans
{
	public class FloorPlanStructureToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		/// <summary>
		/// The lookup uses the key RoomsWallsStructure plus a spaced English phrase as a second
		/// argument; categories whose key is a single plain word pass only the key.
		/// </summary>
		protected override string GetCategoryCaption()
		{
			return Localize("RoomsWallsStructure", "Rooms, walls and structure");
		}

		/// <summary>
		/// The category name and the localization key are the same string here and in every class
		/// below, so a rename should change both together.
		/// </summary>
		protected override string GetCategoryName()
		{
			return "RoomsWallsStructure";
		}

		public override int Priority
		{
			get
			{
				// Offsets are added to base.Priority rather than being absolute, so the gaps
				// between categories stay fixed whatever the base returns; with a base of B this
				// category gets B+10 and Doors gets B+20.
				return base.Priority + 10;
			}
		}

		protected override void CreateElements()
		{
			// Three inherited helpers run in sequence, so rooms, walls and structural items all
			// land in this one category rather than each getting its own.
			AddRooms();
			AddWalls();
			AddStructure();
		}
	}

	public class FloorPlanDoorsToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Doors");
		}

		protected override string GetCategoryName()
		{
			return "Doors";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 20;
			}
		}

		protected override void CreateElements()
		{
			// Doors and Windows each get a category holding a single helper's items, unlike the
			// structure category, which gathers three.
			AddDoors();
		}
	}

	public class FloorPlanWindowsToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Windows");
		}

		protected override string GetCategoryName()
		{
			return "Windows";
		}

		public override int Priority
		{
			get
			{
				// The +30 leaves room above it for the +35 given to Dimensioning at the end of
				// this file.
				return base.Priority + 30;
			}
		}

		protected override void CreateElements()
		{
			AddWindows();
		}
	}

	public class FloorPlanFurnitureCommonFurnitureToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("CommonFurniture", "Common furniture");
		}

		protected override string GetCategoryName()
		{
			return "CommonFurniture";
		}

		public override int Priority
		{
			get
			{
				// Furniture groups take the consecutive offsets 41 to 56, one per class, beginning
				// here; a new furniture group needs an unused offset to keep a distinct Priority.
				return base.Priority + 41;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureCommonFurniture();
		}
	}

	public class FloorPlanFurnitureBathroomToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Bathroom");
		}

		protected override string GetCategoryName()
		{
			return "Bathroom";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 42;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureBathroom();
		}
	}

	public class FloorPlanFurnitureBedroomToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Bedroom");
		}

		protected override string GetCategoryName()
		{
			return "Bedroom";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 43;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureBedroom();
		}
	}

	public class FloorPlanFurnitureCorridorToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Corridor");
		}

		protected override string GetCategoryName()
		{
			return "Corridor";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 44;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureCorridor();
		}
	}

	public class FloorPlanFurnitureDinningRoomToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("DinningRoom", "Dinning room");
		}

		protected override string GetCategoryName()
		{
			return "DinningRoom";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 45;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureDinningRoom();
		}
	}

	public class FloorPlanFurnitureHallToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Hall");
		}

		protected override string GetCategoryName()
		{
			return "Hall";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 46;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureHall();
		}
	}

	public class FloorPlanFurnitureKitchenToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Kitchen");
		}

		protected override string GetCategoryName()
		{
			return "Kitchen";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 47;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureKitchen();
		}
	}

	public class FloorPlanFurnitureLivingroomToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Livingroom");
		}

		protected override string GetCategoryName()
		{
			return "Livingroom";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 48;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureLivingroom();
		}
	}

	public class FloorPlanFurnitureOfficeToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Office");
		}

		protected override string GetCategoryName()
		{
			return "Office";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 49;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureOffice();
		}
	}

	public class FloorPlanFurnitureAppliancesToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Appliances");
		}

		protected override string GetCategoryName()
		{
			return "Appliances";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 50;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureAppliances();
		}
	}

	public class FloorPlanFurnitureBedsToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Beds");
		}

		protected override string GetCategoryName()
		{
			return "Beds";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 51;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureBeds();
		}
	}

	public class FloorPlanFurnitureCabinetsToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Cabinets");
		}

		protected override string GetCategoryName()
		{
			return "Cabinets";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 52;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureCabinets();
		}
	}

	public class FloorPlanFurnitureSanitaryEngineeringToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("SanitaryEngineering", "Sanitary engineering");
		}

		protected override string GetCategoryName()
		{
			return "SanitaryEngineering";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 53;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureSanitaryEngineering();
		}
	}

	public class FloorPlanFurnitureSeatsToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Seats");
		}

		protected override string GetCategoryName()
		{
			return "Seats";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 54;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureSeats();
		}
	}

	public class FloorPlanFurnitureStairToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Stair");
		}

		protected override string GetCategoryName()
		{
			return "Stair";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 55;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureStair();
		}
	}

	public class FloorPlanFurnitureTablesToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Tables");
		}

		protected override string GetCategoryName()
		{
			return "Tables";
		}

		public override int Priority
		{
			get
			{
				// +56 is the largest offset among these builders.
				return base.Priority + 56;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureTables();
		}
	}

	public class FloorPlanDimensioningToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Dimensioning");
		}

		protected override string GetCategoryName()
		{
			return "Dimensioning";
		}

		public override int Priority
		{
			get
			{
				// Declared last, yet +35 lies between Windows (+30) and the furniture offsets (+41
				// to +56), so any ordering by Priority places it there rather than at the end.
				return base.Priority + 35;
			}
		}

		protected override void CreateElements()
		{
			AddDimensions();
		}
	}
}
