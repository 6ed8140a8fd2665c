/*
 * Fills the floor-plan group of a toolbox with prototype shapes: rooms, walls, doors and windows,
 * structural parts, dimensions, library symbols and furniture sets. Each protected Add* method
 * builds fresh shape objects, gives them fixed preview geometry and hands each one to the
 * inherited AddItem with a caption from Localize. Derived builders decide which Add* methods to
 * call. Within each method, AddItem receives items in the order they are written. The private
 * helpers share the readonly default vectors, hitchWidth and ToolboxWallThickness, so rooms,
 * hitches and walls that go through the same helper get identical sizes and placement.
 */
using System;

namespace Belrelio.Diagrams.FloorPlans
{
	/// <summary>
	/// Base class for <see cref="IToolboxBuilder" /> for some toolboxes
	/// </summary>
  public abstract class FloorPlanToolboxBuilderBase : Drawing.ToolboxBuilderBase
  {
		#region Private fields
		/// <summary>
		/// Default room size
		/// </summary>
    private readonly Vector2D roomSize = new Vector2D(48, 32);

		/// <summary>
		/// Default hitch center
		/// </summary>
    private readonly Vector2D hitchCenter = new Vector2D(24, 16);

		/// <summary>
		/// Default wall start
		/// </summary>
		private readonly Vector2D wallStart = new Vector2D(0, 16);

		/// <summary>
		/// Default wall end
		/// </summary>
		private readonly Vector2D wallEnd = new Vector2D(48, 16);
		#endregion

		#region Public constants
		/// <summary>
		/// Default actual wall throckness
		/// </summary>
		public const double ToolboxWallThickness = 5;
		#endregion

		#region Private constants
		/// <summary>
		/// Absolute width of every hitch built by AddHitch. It is reused as the side of both column
		/// prototypes and as the y coordinate of several dimension endpoints, so changing it moves
		/// all of these together. 32 is two thirds of the 48-unit default wall length.
		/// </summary>
		private const double hitchWidth = 32;
		#endregion

		#region Protected methods
		/// <summary>
		/// See <see cref="Drawing.ToolboxBuilderBase.GetGroupCaption" /> for details
		/// </summary>
    protected override string GetGroupCaption()
    {
      // The caption is localized through the group-level call. Its key "FloorPlans" is the same
      // string that GetGroupName returns.
      return this.LocalizeGroup("FloorPlans", "Floor plans");
    }

		/// <summary>
		/// See <see cref="Drawing.ToolboxBuilderBase.GetGroupName" /> for details
		/// </summary>
    protected override string GetGroupName()
    {
      // A fixed identifier that does not go through localization, unlike the caption above.
      return "FloorPlans";
    }
		#endregion

    #region Public properties
		/// <summary>
		/// See <see cref="IToolboxBuilder.Priority" /> for details
		/// </summary>
    public override int Priority
    {
      get
      {
        // A constant priority, shared by every derived floor-plan builder that does not override
        // it again. It is exposed through IToolboxBuilder.Priority.
        return 13000;
      }
    }
    #endregion

    #region Protected methods
		/// <summary>
		/// See <see cref="Drawing.ToolboxBuilderBase.GetLocalizeSectionName" /> for details
		/// </summary>
    protected override string GetLocalizeSectionName()
    {
      // The localization section handed to the base class. It differs from the group name by its
      // dotted prefix.
      return "Belrelio.FloorPlans";
    }
		#endregion

    #region Helpers
		/// <summary>
		/// Every room prototype passes through here, so all three room subtypes share the 48x32
		/// roomSize and the default wall thickness. The caller only picks the subtype.
		/// </summary>
		void AddRoom(string name, FloorPlanRoomBase room)
		{
			room.Size = roomSize;
			// Rooms take ActualThickness, whereas hitches and walls below set a property named
			// Thickness. Both receive the same constant 5.
			room.ActualThickness = ToolboxWallThickness;
			AddItem(name, room);
		}

		/// <summary>
		/// Shared setup for every door and window that goes through AddHitch. The center (24,16) is
		/// exactly half of the 48x32 roomSize, and wallStart/wallEnd lie on the same y of 16.
		/// </summary>
		void AddHitch(string name, FloorPlanHitch hitch)
		{
			// The style is assigned explicitly here. No other helper in this class sets StyleName,
			// apart from the first horizontal dimension, which uses "Indicator".
			hitch.StyleName = "Normal";
			hitch.Center = hitchCenter;
			hitch.AbsoluteWidth = hitchWidth;
			// Same value as the default wall thickness used by AddWall and AddRoom.
			hitch.Thickness = ToolboxWallThickness;
			AddItem(name, hitch);
		}

		/// <summary>
		/// Every wall runs from (0,16) to (48,16), a horizontal segment 48 long through the
		/// vertical middle of roomSize. Only the thickness varies between calls.
		/// </summary>
		void AddWall(string name, FloorPlanWall wall, double thickness = ToolboxWallThickness)
		{
			wall.StartPoint = wallStart;
			wall.EndPoint = wallEnd;
			// Taken from the argument. AddWalls passes 5, 10 (2 × 5) and 2.5 (5 / 2).
			wall.Thickness = thickness;
			AddItem(name, wall);
		}

		/// <summary>
		/// All radius and diameter entries share one geometry. Start (20,12) and end (10,22) are 10
		/// apart on each axis, about 14.14 units apart in a straight line. The callout vector (3,4)
		/// has length 5.
		/// </summary>
		void AddRadiusDimension(string name, FloorPlanRadiusDimensionKind kind, string textPrefix)
		{
			// Only Kind and TextPrefix come from the caller. Both are stored as given.
			var radius = new FloorPlanRadiusDimension()
			{
				Kind = kind,
				TextPrefix = textPrefix,
				EndPoint = new Vector2D(10, 22),
				StartPoint = new Vector2D(20, 12),
				CalloutVector = new Vector2D(3, 4)
			};

			AddItem(name, radius);
		}

		/// <summary>
		/// Add rooms to toolbox
		/// </summary>
		protected void AddRooms()
		{
			// Three room subtypes, each a new instance, so no two toolbox entries share a room
			// object.
			AddRoom(this.Localize("SquareRoom", "Square room"), new FloorPlanSquareRoom());
			AddRoom(this.Localize("LRoom", "*L* Room"), new FloorPlanLRoom());
			AddRoom(this.Localize("TRoom", "*T* Room"), new FloorPlanTRoom());
		}

		/// <summary>
		/// Add walls to toolbox
		/// </summary>
		protected void AddWalls()
		{
			// The explicit 5 equals the parameter default. The two calls after it scale the same
			// constant: 10 for the thick wall and 2.5 for the fine wall.
			AddWall(this.Localize("Wall"), new FloorPlanWall(), ToolboxWallThickness);
			AddWall(this.Localize("ThickWall", "Thick wall"), new FloorPlanWall(), 2 * ToolboxWallThickness);
			AddWall(this.Localize("FineWall", "Fine wall"), new FloorPlanWall(), ToolboxWallThickness / 2);
		}

		/// <summary>
		/// Add doors to toolbox
		/// </summary>
		protected void AddDoors()
		{
			// Thirteen door-like hitches, each a new instance passed through AddHitch. Center,
			// width, thickness and style are therefore identical for all of them, whatever the
			// subtype.
			AddHitch(this.Localize("Door"), new FloorPlanSingleDoor());
			AddHitch(this.Localize("DoubleHungDoor", "Double hung door"), new FloorPlanDoublehungDoor());
			AddHitch(this.Localize("DoubleDoor", "Double door"), new FloorPlanDoubleDoor());
			AddHitch(this.Localize("UnevenDoor", "Uneven door"), new FloorPlanUnevenDoor());
			AddHitch(this.Localize("OpposingDoor", "Opposing door"), new FloorPlanOpposingDoor());
			AddHitch(this.Localize("Opening"), new FloorPlanOpening());
			AddHitch(this.Localize("Revolving"), new FloorPlanRevolving());
			// Pocket and Bifold each appear twice. The object initializer sets Kind to Single or
			// Double before AddHitch runs, and AddHitch does not touch Kind.
			AddHitch(this.Localize("Pocket"), new FloorPlanPocket() { Kind = FloorPlanFlapKind.Single });
			AddHitch(this.Localize("DoublePocket", "Double pocket"), new FloorPlanPocket() { Kind = FloorPlanFlapKind.Double });
			AddHitch(this.Localize("Bypass", "By-pass"), new FloorPlanBypass());
			AddHitch(this.Localize("SlidingGlass", "Sliding glass"), new FloorPlanSlidingGlass());
			AddHitch(this.Localize("Bifold", "Bifold"), new FloorPlanBifold() { Kind = FloorPlanFlapKind.Single });
			AddHitch(this.Localize("DoubleBifold", "Double bifold"), new FloorPlanBifold() { Kind = FloorPlanFlapKind.Double });
		}

		/// <summary>
		/// Add windows to toolbox
		/// </summary>
		protected void AddWindows()
		{
			// The plain window keeps whatever Kind FloorPlanWindow starts with. Casement and
			// Glider below differ from it only by the Kind set in the initializer.
			AddHitch(this.Localize("Window"), new FloorPlanWindow());
			AddHitch(this.Localize("Casement"), new FloorPlanWindow() { Kind = FloorPlanWindowKind.Casement });
			AddHitch(this.Localize("GliderWindow", "Glider window"), new FloorPlanWindow() { Kind = FloorPlanWindowKind.Glider });
			AddHitch(this.Localize("GardenWindow", "Garden window"), new FloorPlanGardenWindow());

			// The window wall skips AddHitch and gets no center, hitch width or style. Its size of
			// 48 by 5 matches the default wall length and ToolboxWallThickness.
			AddItem(this.Localize("WindowWall", "Window wall"), new FloorPlanWindowWall() { Size = new Vector2D(48, ToolboxWallThickness) });
		}

		/// <summary>
		/// Add structure to toolbox
		/// </summary>
		protected void AddStructure()
		{
			// Structure items go straight to AddItem with their own sizes. The beam is 48x16. Both
			// columns are 32x32 squares that differ only in Kind.
			AddItem(this.Localize("Beam"), new FloorPlanBeam() { Size = new Vector2D(48, 16) });
			AddItem(this.Localize("RectangularColumn", "Rectangular column"), new FloorPlanColumn() { Size = new Vector2D(hitchWidth, hitchWidth), Kind = FloorPlanColumnKind.Rectangular });
			AddItem(this.Localize("CircularColumn", "Circular column"), new FloorPlanColumn() { Size = new Vector2D(hitchWidth, hitchWidth), Kind = FloorPlanColumnKind.Circular });
		}

		/// <summary>
		/// Add dimensions to toolbox
		/// </summary>
		protected void AddDimensions()
		{
			// Linear
			AddItem(this.Localize("Horizontal"), new FloorPlanLinearHorizontalDimension()
			{
				StartPoint = new Vector2D(0, hitchWidth),
				EndPoint = new Vector2D(48, hitchWidth),
				CalloutSize = 20,
				StyleName = "Indicator"
			});
			// Same y of 32 as the plain horizontal entry, but spanning x 15 to 30 (length 15)
			// instead of 0 to 48. Kind is set to Outside.
			AddItem(this.Localize("HorizontalOutside", "Horizontal outside"), new FloorPlanLinearHorizontalDimension()
			{
				StartPoint = new Vector2D(15, hitchWidth),
				EndPoint = new Vector2D(30, hitchWidth),
				CalloutSize = 20,
				Kind = FloorPlanLinearDimensionKind.Outside
			});
			// Runs along x = 0 from y 0 to 32, the vertical counterpart of the plain horizontal
			// entry, with the same callout size of 20.
			AddItem(this.Localize("Vertical"), new FloorPlanLinearVerticalDimension()
			{
				StartPoint = new Vector2D(0, 0),
				EndPoint = new Vector2D(0, hitchWidth),
				CalloutSize = 20
			});
			// Spans only y 10 to 20 (length 10) and sets the Outside kind, mirroring the
			// horizontal outside entry.
			AddItem(this.Localize("VerticalOutside", "Vertical outside"), new FloorPlanLinearVerticalDimension()
			{
				StartPoint = new Vector2D(0, 10),
				EndPoint = new Vector2D(0, 20),
				CalloutSize = 20,
				Kind = FloorPlanLinearDimensionKind.Outside
			});

			// Aligned
			AddItem(this.Localize("AlignedEven", "Aligned even"), new FloorPlanLinearEvenAlignedDimension()
			{
				StartPoint = new Vector2D(20, hitchWidth),
				EndPoint = new Vector2D(48, 15),
				CalloutSize = 20
			});
			// Like the even aligned entry, but starting at (30,32) and ending at (48,25), with
			// Kind set to Outside.
			AddItem(this.Localize("AlignedOutEven", "Aligned out even"), new FloorPlanLinearEvenAlignedDimension()
			{
				StartPoint = new Vector2D(30, hitchWidth),
				EndPoint = new Vector2D(48, 25),
				CalloutSize = 20,
				Kind = FloorPlanLinearDimensionKind.Outside
			});

			// The offset between the uneven entry's start and end points: (20,32) − (48,15) =
			// (−28,17). Its length, √(784 + 289) = √1073 ≈ 32.76, becomes CalloutWidth. The order
			// of subtraction does not change the length.
			var aligned = new Vector2D(20, hitchWidth) - new Vector2D(48, 15);
			// Same endpoints as the even aligned entry. It also sets a zero CalloutSizeDifference
			// and a callout width equal to the endpoint distance.
			AddItem(this.Localize("AlignedUneven", "Aligned uneven"), new FloorPlanLinearUnevenAlignedDimension()
			{
				StartPoint = new Vector2D(20, hitchWidth),
				EndPoint = new Vector2D(48, 15),
				CalloutSize = 20,
				CalloutSizeDifference = 0,
				CalloutWidth = aligned.Length
			});
			// (30,32) − (48,25) = (−18,7), so CalloutWidth is √(324 + 49) = √373 ≈ 19.31. These
			// are the endpoints of the outside even entry.
			var alignedOut = new Vector2D(30, hitchWidth) - new Vector2D(48, 25);
			// Outside counterpart of the uneven aligned entry. It repeats the endpoints used for
			// alignedOut so the width matches the segment.
			AddItem(this.Localize("AlignedOutUneven", "Aligned out uneven"), new FloorPlanLinearUnevenAlignedDimension()
			{
				StartPoint = new Vector2D(30, hitchWidth),
				EndPoint = new Vector2D(48, 25),
				CalloutSize = 20,
				CalloutSizeDifference = 0,
				CalloutWidth = alignedOut.Length,
				Kind = FloorPlanLinearDimensionKind.Outside
			});

			// Radius
			AddRadiusDimension(this.Localize("ArcRadius", "Arc radius"), FloorPlanRadiusDimensionKind.Arc, "R");
			// The five radius entries differ only in kind and prefix. The three radius kinds pass
			// "R", and the two diameter kinds pass a different prefix.
			AddRadiusDimension(this.Localize("RadiusOutside", "Radius outside"), FloorPlanRadiusDimensionKind.Outside, "R");
			AddRadiusDimension(this.Localize("Radius"), FloorPlanRadiusDimensionKind.Inside, "R");
			AddRadiusDimension(this.Localize("Diameter"), FloorPlanRadiusDimensionKind.InsideDiameter, "Ø");
			AddRadiusDimension(this.Localize("DiameterOutside", "Diameter outside"), FloorPlanRadiusDimensionKind.OutsideDiameter, "Ø");

			// Angle
			AddItem(this.Localize("AngleInside", "Angle inside"), new FloorPlanAngleDimension()
			{
				StartPoint = new Vector2D(5, 30),
				EndPoint = new Vector2D(10, 30),
				Angle = 90,
				CalloutSize = 15,
				Kind = FloorPlanLinearDimensionKind.Inside
			});
			// Identical to the inside angle entry except for Kind. Both use
			// FloorPlanLinearDimensionKind rather than a separate angle kind, with a 90 angle and
			// a callout size of 15.
			AddItem(this.Localize("AngleOutside", "Angle outside"), new FloorPlanAngleDimension()
			{
				StartPoint = new Vector2D(5, 30),
				EndPoint = new Vector2D(10, 30),
				Angle = 90,
				CalloutSize = 15,
				Kind = FloorPlanLinearDimensionKind.Outside
			});

			// Ordinate
			AddItem(this.Localize("OrdinateHorizontal", "Ordinate horizontal"), new FloorPlanOrdinateDimension()
			{
				StartPoint = new Vector2D(5, 30),
				EndPoint = new Vector2D(25, 30),
				Direction = Direction.X,
				CalloutSize = 15
			});
			// Ordinate counterpart of the horizontal entry. x stays at 30 while y runs from 30
			// down to 5, and Direction is Y. The horizontal one keeps y at 30, runs x from 5 to 25
			// and uses Direction X.
			AddItem(this.Localize("OrdinateVertical", "Ordinate vertical"), new FloorPlanOrdinateDimension()
			{
				StartPoint = new Vector2D(30, 30),
				EndPoint = new Vector2D(30, 5),
				Direction = Direction.Y,
				CalloutSize = 15
			});
		}

		/// <summary>
		/// Add library symbols to toolbox
		/// </summary>
		protected void AddLibrary()
		{
			// One entry per key in FloorPlanSvg.KeyList, in that list's order. If the list is
			// empty, nothing is added. Unlike AddSvg, the caption is the raw key rather than a
			// Localize result, and StrokeWidth is left unset.
			foreach (var key in FloorPlanSvg.KeyList)
				AddItem(key,
					new FloorPlanSvg()
					{
						SvgKey = key,
						Size = FloorPlanSvg.GetSvgSize(key, 40)
					});
		}

		/// <summary>
		/// Shared by every furniture method. The key string serves as both the localization key and
		/// SvgKey, so the caption and the drawn symbol come from one value. The size comes from
		/// FloorPlanSvg.GetSvgSize with 40 as the second argument, and the stroke width is fixed at
		/// 1.
		/// </summary>
		void AddSvg(string key)
		{
			// Each call builds a new FloorPlanSvg. A key that appears in several furniture methods
			// therefore yields separate prototypes in each toolbox that calls them.
			AddItem(this.Localize(key),
				new FloorPlanSvg()
				{
					SvgKey = key,
					Size = FloorPlanSvg.GetSvgSize(key, 40),
					StrokeWidth = 1
				});
		}

		/// <summary>
		/// Add all furniture to toolbox
		/// </summary>
		protected void AddFurnitureAllFurniture()
		{
			// The broadest furniture set, with 86 AddSvg calls. The category methods below each
			// repeat a selection of these same key strings.
			AddSvg("2-Way corner");
			AddSvg("4-Way panel connection");
			AddSvg("Accessible sign");
			AddSvg("Adjustable bed");
			AddSvg("Basketball 3pt");
			AddSvg("Basketball key");
			AddSvg("Bath");
			AddSvg("Bathroom scale 1");
			AddSvg("Bidet");
			AddSvg("Chair");
			AddSvg("Chest");
			AddSvg("Circular dining table");
			AddSvg("Conference table");
			AddSvg("Conference table 2");
			AddSvg("Conference table 3");
			AddSvg("Corner bath");
			AddSvg("Corner countertop");
			AddSvg("Corner cut-out");
			AddSvg("Corner cut-out desk");
			AddSvg("Corner panel");
			AddSvg("Corner shower");
			AddSvg("Corner table");
			AddSvg("Counter work table");
			AddSvg("Cove counter");
			AddSvg("Cove ogee counter");
			AddSvg("Couch");
			AddSvg("Dessert table");
			AddSvg("Divided return stairs");
			AddSvg("Double compartment sink");
			AddSvg("Double dresser");
			AddSvg("Electric range with grill");
			AddSvg("Elevator");
			AddSvg("Escalator");
			AddSvg("Flat electric range");
			AddSvg("Floor lamp");
			AddSvg("Gas range");
			AddSvg("Grand piano");
			AddSvg("House plant");
			AddSvg("L shaped stairs");
			AddSvg("Left spiral stairs");
			AddSvg("Lounge chair");
			AddSvg("Loveseat");
			AddSvg("Loveseat 2");
			AddSvg("Loveseat 3");
			AddSvg("Nirses' Station Rounded");
			AddSvg("Oblong dining table");
			AddSvg("Ottoman");
			AddSvg("Oval bath");
			AddSvg("Oval dining table");
			AddSvg("Oven");
			AddSvg("Picnic table");
			AddSvg("Plate");
			AddSvg("Range hood");
			AddSvg("Reception deck");
			AddSvg("Recliner");
			AddSvg("Reed stool");
			AddSvg("Round chair");
			AddSvg("Round drinking fountain");
			AddSvg("Rounded desk");
			AddSvg("Single compartment sink");
			AddSvg("Signle bed");
			AddSvg("Sink");
			AddSvg("Sink 2");
			AddSvg("Sink 3");
			AddSvg("Soccer field");
			AddSvg("Spinet piano");
			AddSvg("Square chair");
			AddSvg("Square table");
			AddSvg("Stage");
			AddSvg("Storage unit");
			AddSvg("Straight run stairs");
			AddSvg("Sweetheart table");
			AddSvg("Television");
			AddSvg("Toilet");
			AddSvg("Toilet side");
			AddSvg("Triple compartment corner sink");
			AddSvg("Triple compartment sink");
			AddSvg("Triple dresser");
			AddSvg("Washing Machine");
			AddSvg("Water cooler");
			AddSvg("White folding chair");
			AddSvg("Wide-U return flight stairs");
			AddSvg("Winding Stairs");
			AddSvg("Work table 45 degree");
			AddSvg("Work table corner");
			AddSvg("Z-shaped stairs");
		}

		/// <summary>
		/// Add common furniture to toolbox
		/// </summary>
		protected void AddFurnitureCommonFurniture()
		{
			// 62 entries. Compared with the full list, it leaves out items such as the baths,
			// toilets, bidet, ranges, oven, washing machine and some dining tables.
			AddSvg("2-Way corner");
			AddSvg("4-Way panel connection");
			AddSvg("Accessible sign");
			AddSvg("Basketball 3pt");
			AddSvg("Basketball key");
			AddSvg("Chair");
			AddSvg("Chest");
			AddSvg("Conference table");
			AddSvg("Conference table 2");
			AddSvg("Conference table 3");
			AddSvg("Corner countertop");
			AddSvg("Corner cut-out");
			AddSvg("Corner cut-out desk");
			AddSvg("Corner panel");
			AddSvg("Corner table");
			AddSvg("Counter work table");
			AddSvg("Cove counter");
			AddSvg("Cove ogee counter");
			AddSvg("Couch");
			AddSvg("Dessert table");
			AddSvg("Divided return stairs");
			AddSvg("Double compartment sink");
			AddSvg("Double dresser");
			AddSvg("Elevator");
			AddSvg("Escalator");
			AddSvg("Floor lamp");
			AddSvg("Grand piano");
			AddSvg("House plant");
			AddSvg("L shaped stairs");
			AddSvg("Left spiral stairs");
			AddSvg("Lounge chair");
			AddSvg("Loveseat");
			AddSvg("Loveseat 2");
			AddSvg("Loveseat 3");
			AddSvg("Nirses' Station Rounded");
			AddSvg("Ottoman");
			AddSvg("Picnic table");
			AddSvg("Plate");
			AddSvg("Recliner");
			AddSvg("Reed stool");
			AddSvg("Round chair");
			AddSvg("Round drinking fountain");
			AddSvg("Rounded desk");
			AddSvg("Single compartment sink");
			AddSvg("Soccer field");
			AddSvg("Spinet piano");
			AddSvg("Square chair");
			AddSvg("Square table");
			AddSvg("Stage");
			AddSvg("Storage unit");
			AddSvg("Straight run stairs");
			AddSvg("Television");
			AddSvg("Triple compartment corner sink");
			AddSvg("Triple compartment sink");
			AddSvg("Triple dresser");
			AddSvg("Water cooler");
			AddSvg("White folding chair");
			AddSvg("Wide-U return flight stairs");
			AddSvg("Winding Stairs");
			AddSvg("Work table 45 degree");
			AddSvg("Work table corner");
			AddSvg("Z-shaped stairs");
		}

		/// <summary>
		/// Add bathroom furniture to toolbox
		/// </summary>
		protected void AddFurnitureBathroom()
		{
			// Bathroom set, 19 entries. It mixes sanitary pieces such as baths, sinks and toilets
			// with general items like chests, dressers and seating.
			AddSvg("Bath");
			AddSvg("Bathroom scale 1");
			AddSvg("Bidet");
			AddSvg("Chest");
			AddSvg("Corner bath");
			AddSvg("Corner shower");
			AddSvg("Double dresser");
			AddSvg("Floor lamp");
			AddSvg("Ottoman");
			AddSvg("Oval bath");
			AddSvg("Reed stool");
			AddSvg("Single compartment sink");
			AddSvg("Sink");
			AddSvg("Sink 2");
			AddSvg("Sink 3");
			AddSvg("Storage unit");
			AddSvg("Toilet");
			AddSvg("Toilet side");
			AddSvg("White folding chair");
		}

		/// <summary>
		/// Add bedroom furniture to toolbox
		/// </summary>
		protected void AddFurnitureBedroom()
		{
			// Bedroom set, 21 entries: beds, seating, dressers and storage, plus a lamp, a plant
			// and a television.
			AddSvg("Adjustable bed");
			AddSvg("Chair");
			AddSvg("Chest");
			AddSvg("Couch");
			AddSvg("Double dresser");
			AddSvg("Floor lamp");
			AddSvg("House plant");
			AddSvg("Lounge chair");
			AddSvg("Loveseat");
			AddSvg("Loveseat 2");
			AddSvg("Loveseat 3");
			AddSvg("Ottoman");
			AddSvg("Recliner");
			AddSvg("Reed stool");
			AddSvg("Round chair");
			AddSvg("Signle bed");
			AddSvg("Square chair");
			AddSvg("Storage unit");
			AddSvg("Television");
			AddSvg("Triple dresser");
			AddSvg("White folding chair");
		}

		/// <summary>
		/// Add corridor furniture to toolbox
		/// </summary>
		protected void AddFurnitureCorridor()
		{
			// Corridor set, 24 entries. It includes the elevator, escalator, stairs, reception
			// deck and drinking fixtures alongside seating.
			AddSvg("Chair");
			AddSvg("Chest");
			AddSvg("Couch");
			AddSvg("Divided return stairs");
			AddSvg("Double compartment sink");
			AddSvg("Elevator");
			AddSvg("Escalator");
			AddSvg("Floor lamp");
			AddSvg("House plant");
			AddSvg("Lounge chair");
			AddSvg("Loveseat");
			AddSvg("Loveseat 2");
			AddSvg("Loveseat 3");
			AddSvg("Ottoman");
			AddSvg("Reception deck");
			AddSvg("Recliner");
			AddSvg("Round chair");
			AddSvg("Round drinking fountain");
			AddSvg("Square chair");
			AddSvg("Storage unit");
			AddSvg("Triple compartment corner sink");
			AddSvg("Triple compartment sink");
			AddSvg("Water cooler");
			AddSvg("White folding chair");
		}

		/// <summary>
		/// Add dinning furniture to toolbox
		/// </summary>
		protected void AddFurnitureDinningRoom()
		{
			// Dining-room set, 28 entries: the dining tables, plate, range hood and seating, among
			// others.
			AddSvg("Chair");
			AddSvg("Circular dining table");
			AddSvg("Couch");
			AddSvg("Dessert table");
			AddSvg("Double compartment sink");
			AddSvg("Floor lamp");
			AddSvg("House plant");
			AddSvg("Lounge chair");
			AddSvg("Loveseat");
			AddSvg("Loveseat 2");
			AddSvg("Loveseat 3");
			AddSvg("Oblong dining table");
			AddSvg("Ottoman");
			AddSvg("Oval dining table");
			AddSvg("Plate");
			AddSvg("Range hood");
			AddSvg("Recliner");
			AddSvg("Reed stool");
			AddSvg("Round chair");
			AddSvg("Round drinking fountain");
			AddSvg("Square chair");
			AddSvg("Square table");
			AddSvg("Sweetheart table");
			AddSvg("Television");
			AddSvg("Triple compartment corner sink");
			AddSvg("Triple compartment sink");
			AddSvg("Water cooler");
			AddSvg("White folding chair");
		}

		/// <summary>
		/// Add hall furniture to toolbox
		/// </summary>
		protected void AddFurnitureHall()
		{
			// Hall set, 41 entries, the largest of the room-based sets. It covers conference
			// tables, pianos, the stage, reception and dining furniture.
			AddSvg("Chair");
			AddSvg("Conference table");
			AddSvg("Conference table 2");
			AddSvg("Conference table 3");
			AddSvg("Corner countertop");
			AddSvg("Couch");
			AddSvg("Dessert table");
			AddSvg("Double compartment sink");
			AddSvg("Double dresser");
			AddSvg("Elevator");
			AddSvg("Escalator");
			AddSvg("Floor lamp");
			AddSvg("Grand piano");
			AddSvg("House plant");
			AddSvg("Lounge chair");
			AddSvg("Loveseat");
			AddSvg("Loveseat 2");
			AddSvg("Loveseat 3");
			AddSvg("Nirses' Station Rounded");
			AddSvg("Oblong dining table");
			AddSvg("Oval dining table");
			AddSvg("Picnic table");
			AddSvg("Plate");
			AddSvg("Reception deck");
			AddSvg("Recliner");
			AddSvg("Round chair");
			AddSvg("Round drinking fountain");
			AddSvg("Rounded desk");
			AddSvg("Spinet piano");
			AddSvg("Square chair");
			AddSvg("Square table");
			AddSvg("Stage");
			AddSvg("Sweetheart table");
			AddSvg("Television");
			AddSvg("Triple compartment corner sink");
			AddSvg("Triple compartment sink");
			AddSvg("Triple dresser");
			AddSvg("Water cooler");
			AddSvg("White folding chair");
			AddSvg("Work table 45 degree");
			AddSvg("Work table corner");
		}

		/// <summary>
		/// Add kitchen furniture to toolbox
		/// </summary>
		protected void AddFurnitureKitchen()
		{
			// Kitchen set, 37 entries, the only room-based set here with the ranges, oven and
			// washing machine. It also includes counters, sinks and tables.
			AddSvg("Chair");
			AddSvg("Chest");
			AddSvg("Circular dining table");
			AddSvg("Corner countertop");
			AddSvg("Corner cut-out");
			AddSvg("Corner cut-out desk");
			AddSvg("Corner table");
			AddSvg("Counter work table");
			AddSvg("Cove counter");
			AddSvg("Cove ogee counter");
			AddSvg("Dessert table");
			AddSvg("Electric range with grill");
			AddSvg("Flat electric range");
			AddSvg("Floor lamp");
			AddSvg("Gas range");
			AddSvg("Oblong dining table");
			AddSvg("Oval dining table");
			AddSvg("Oven");
			AddSvg("Plate");
			AddSvg("Range hood");
			AddSvg("Recliner");
			AddSvg("Reed stool");
			AddSvg("Round chair");
			AddSvg("Rounded desk");
			AddSvg("Single compartment sink");
			AddSvg("Sink");
			AddSvg("Sink 2");
			AddSvg("Sink 3");
			AddSvg("Square chair");
			AddSvg("Square table");
			AddSvg("Storage unit");
			AddSvg("Television");
			AddSvg("Washing Machine");
			AddSvg("Water cooler");
			AddSvg("White folding chair");
			AddSvg("Work table 45 degree");
			AddSvg("Work table corner");
		}

		/// <summary>
		/// Add living room furniture to toolbox
		/// </summary>
		protected void AddFurnitureLivingroom()
		{
			// Living-room set, 32 entries: seating, tables, pianos, a television, storage and a
			// plant.
			AddSvg("Chair");
			AddSvg("Chest");
			AddSvg("Conference table");
			AddSvg("Conference table 2");
			AddSvg("Conference table 3");
			AddSvg("Couch");
			AddSvg("Dessert table");
			AddSvg("Double compartment sink");
			AddSvg("Floor lamp");
			AddSvg("Grand piano");
			AddSvg("House plant");
			AddSvg("Lounge chair");
			AddSvg("Loveseat");
			AddSvg("Loveseat 2");
			AddSvg("Loveseat 3");
			AddSvg("Oblong dining table");
			AddSvg("Ottoman");
			AddSvg("Oval dining table");
			AddSvg("Plate");
			AddSvg("Recliner");
			AddSvg("Reed stool");
			AddSvg("Round chair");
			AddSvg("Spinet piano");
			AddSvg("Square chair");
			AddSvg("Square table");
			AddSvg("Storage unit");
			AddSvg("Sweetheart table");
			AddSvg("Television");
			AddSvg("Triple compartment corner sink");
			AddSvg("Triple compartment sink");
			AddSvg("Water cooler");
			AddSvg("White folding chair");
		}

		/// <summary>
		/// Add office furniture to toolbox
		/// </summary>
		protected void AddFurnitureOffice()
		{
			// Office set, 32 entries: desks, counters, conference and work tables, seating and
			// storage.
			AddSvg("Chair");
			AddSvg("Chest");
			AddSvg("Conference table");
			AddSvg("Conference table 2");
			AddSvg("Conference table 3");
			AddSvg("Corner countertop");
			AddSvg("Corner cut-out");
			AddSvg("Corner cut-out desk");
			AddSvg("Corner table");
			AddSvg("Counter work table");
			AddSvg("Cove counter");
			AddSvg("Cove ogee counter");
			AddSvg("Couch");
			AddSvg("Double compartment sink");
			AddSvg("Floor lamp");
			AddSvg("House plant");
			AddSvg("Lounge chair");
			AddSvg("Nirses' Station Rounded");
			AddSvg("Plate");
			AddSvg("Reception deck");
			AddSvg("Recliner");
			AddSvg("Round chair");
			AddSvg("Round drinking fountain");
			AddSvg("Rounded desk");
			AddSvg("Square chair");
			AddSvg("Storage unit");
			AddSvg("Triple compartment corner sink");
			AddSvg("Triple compartment sink");
			AddSvg("Water cooler");
			AddSvg("White folding chair");
			AddSvg("Work table 45 degree");
			AddSvg("Work table corner");
		}

		/// <summary>
		/// Add furniture appliances to toolbox
		/// </summary>
		protected void AddFurnitureAppliances()
		{
			// Appliance set, 12 entries, grouped by item type rather than by room. It includes the
			// ranges, oven, washing machine, elevator and escalator.
			AddSvg("Bathroom scale 1");
			AddSvg("Electric range with grill");
			AddSvg("Elevator");
			AddSvg("Escalator");
			AddSvg("Flat electric range");
			AddSvg("Floor lamp");
			AddSvg("Gas range");
			AddSvg("Oven");
			AddSvg("Round drinking fountain");
			AddSvg("Television");
			AddSvg("Washing Machine");
			AddSvg("Water cooler");
		}

		/// <summary>
		/// Add beds to toolbox
		/// </summary>
		protected void AddFurnitureBeds()
		{
			// Bed set with three entries. Couch is included next to the two bed symbols.
			AddSvg("Adjustable bed");
			AddSvg("Couch");
			AddSvg("Signle bed");
		}

		/// <summary>
		/// Add furniture cabinets to toolbox
		/// </summary>
		protected void AddFurnitureCabinets()
		{
			// Cabinet set with four entries: the chest, the two dressers and the storage unit.
			AddSvg("Chest");
			AddSvg("Double dresser");
			AddSvg("Storage unit");
			AddSvg("Triple dresser");
		}

		/// <summary>
		/// Add furniture sanitary engineering to toolbox
		/// </summary>
		protected void AddFurnitureSanitaryEngineering()
		{
			// Sanitary set, 12 entries: baths, shower, sinks, bidet and toilets.
			AddSvg("Bath");
			AddSvg("Bidet");
			AddSvg("Corner bath");
			AddSvg("Corner shower");
			AddSvg("Oval bath");
			AddSvg("Oval dining table");
			AddSvg("Single compartment sink");
			AddSvg("Sink");
			AddSvg("Sink 2");
			AddSvg("Sink 3");
			AddSvg("Toilet");
			AddSvg("Toilet side");
		}

		/// <summary>
		/// Add furniture seats to toolbox
		/// </summary>
		protected void AddFurnitureSeats()
		{
			// Seat set, 15 entries, from chairs and stools to couches and loveseats.
			AddSvg("Chair");
			AddSvg("Couch");
			AddSvg("Double compartment sink");
			AddSvg("Lounge chair");
			AddSvg("Loveseat");
			AddSvg("Loveseat 2");
			AddSvg("Loveseat 3");
			AddSvg("Ottoman");
			AddSvg("Recliner");
			AddSvg("Reed stool");
			AddSvg("Round chair");
			AddSvg("Square chair");
			AddSvg("Triple compartment corner sink");
			AddSvg("Triple compartment sink");
			AddSvg("White folding chair");
		}

		/// <summary>
		/// Add furniture stairs to toolbox
		/// </summary>
		protected void AddFurnitureStair()
		{
			// Stair set with eight entries, covering the stair symbols plus the escalator.
			AddSvg("Divided return stairs");
			AddSvg("Escalator");
			AddSvg("L shaped stairs");
			AddSvg("Left spiral stairs");
			AddSvg("Straight run stairs");
			AddSvg("Wide-U return flight stairs");
			AddSvg("Winding Stairs");
			AddSvg("Z-shaped stairs");
		}

		/// <summary>
		/// Add furniture tables to toolbox
		/// </summary>
		protected void AddFurnitureTables()
		{
			// Table set, 22 entries, spanning dining, conference, work, corner and desk tables as
			// well as counters.
			AddSvg("Circular dining table");
			AddSvg("Conference table");
			AddSvg("Conference table 2");
			AddSvg("Conference table 3");
			AddSvg("Corner countertop");
			AddSvg("Corner cut-out");
			AddSvg("Corner cut-out desk");
			AddSvg("Corner table");
			AddSvg("Counter work table");
			AddSvg("Cove counter");
			AddSvg("Cove ogee counter");
			AddSvg("Dessert table");
			AddSvg("Nirses' Station Rounded");
			AddSvg("Oblong dining table");
			AddSvg("Oval dining table");
			AddSvg("Picnic table");
			AddSvg("Reception deck");
			AddSvg("Rounded desk");
			AddSvg("Square table");
			AddSvg("Sweetheart table");
			AddSvg("Work table 45 degree");
			AddSvg("Work table corner");
		}
		#endregion
  }
}
