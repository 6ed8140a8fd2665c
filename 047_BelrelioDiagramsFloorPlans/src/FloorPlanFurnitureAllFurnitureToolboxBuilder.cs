/*
 * Defines one toolbox category per furniture group, each as a small subclass of the floor-plan
 * toolbox builder. Every subclass supplies the same four pieces: a localized caption, a fixed
 * category name, a priority offset and one base-class Add call that fills the category. The
 * offsets run without gaps from 40 to 56 in declaration order. That keeps the furniture groups
 * together in one block, after windows (30) and before dimensioning (60) among this document's
 * builders. To add a group, copy one class and pick an unused offset so that no two categories
 * share a priority.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
	/// <summary>
	/// The catch-all furniture category takes offset 40, the lowest in the furniture block. It also
	/// passes a spaced caption with the localization key.
	/// </summary>
	public class FloorPlanFurnitureAllFurnitureToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			// The key and the category name must stay identical, as "AllFurniture" is used for
			// both.
			return Localize("AllFurniture", @"All furniture");
		}

		protected override string GetCategoryName()
		{
			return "AllFurniture";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 40;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureAllFurniture();
		}
	}

	/// <summary>
	/// Offset 41 puts the common-furniture category right after the catch-all one.
	/// </summary>
	public class FloorPlanFurnitureCommonFurnitureToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			// A spaced caption is passed because the key "CommonFurniture" is a joined word.
			return Localize("CommonFurniture", @"Common furniture");
		}

		protected override string GetCategoryName()
		{
			return "CommonFurniture";
		}

		public override int Priority
		{
			get
			{
				return base.Priority + 41;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureCommonFurniture();
		}
	}

	/// <summary>
	/// The bathroom category takes offset 42 and uses the one-argument Localize form, since its key
	/// reads as a plain word.
	/// </summary>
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

	/// <summary>
	/// The bedroom category takes offset 43.
	/// </summary>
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

	/// <summary>
	/// The corridor category takes offset 44.
	/// </summary>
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

	/// <summary>
	/// The category takes offset 45. The key, the name and the Add method all use the spelling
	/// "DinningRoom", so any rename has to change all three together.
	/// </summary>
	public class FloorPlanFurnitureDinningRoomToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("DinningRoom", @"Dinning room");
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

	/// <summary>
	/// The hall category takes offset 46.
	/// </summary>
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

	/// <summary>
	/// The kitchen category takes offset 47.
	/// </summary>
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

	/// <summary>
	/// The category takes offset 48, and its key and name use "Livingroom" with a lowercase r.
	/// </summary>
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

	/// <summary>
	/// The office category takes offset 49, which closes the room-based groups.
	/// </summary>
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

	/// <summary>
	/// The appliances category takes offset 50, the first of the groups sorted by object type
	/// rather than by room.
	/// </summary>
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

	/// <summary>
	/// The beds category takes offset 51.
	/// </summary>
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

	/// <summary>
	/// The cabinets category takes offset 52.
	/// </summary>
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

	/// <summary>
	/// The category takes offset 53 and passes a spaced caption alongside the joined key.
	/// </summary>
	public class FloorPlanFurnitureSanitaryEngineeringToolboxBuilder : FloorPlanToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("SanitaryEngineering", @"Sanitary engineering");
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

	/// <summary>
	/// The seats category takes offset 54.
	/// </summary>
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

	/// <summary>
	/// The stair category takes offset 55.
	/// </summary>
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

	/// <summary>
	/// The tables category takes offset 56, the highest in the furniture block and still below
	/// dimensioning at 60.
	/// </summary>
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
				return base.Priority + 56;
			}
		}

		protected override void CreateElements()
		{
			AddFurnitureTables();
		}
	}
}
