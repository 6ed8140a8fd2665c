/*
 * Supplies the shared content for the floor-plan toolbox group: each subclass names a category,
 * adds an offset to the group priority and calls one or more of the protected Add helpers from
 * CreateElements. Each helper builds preconfigured diagram elements, gives them toolbox-sized
 * geometry derived mostly from a 32-unit hitch width, and hands each one with a caption to
 * AddItem. Private helpers (AddRoom, AddHitch, AddWall, AddRadiusDimension, AddSvg) apply the
 * common geometry so that each entry stays one line. The furniture lists are plain sequences of
 * SVG keys, and one key can appear in several lists.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans {
	public abstract class FloorPlanToolboxBuilderBase : ToolboxBuilderBase {
		/// <summary>
		/// Public const, so other assemblies compile its value in and must be rebuilt if it
		/// changes; it has to be a const because AddWall uses it as an optional parameter default.
		/// Rooms, hitches and the default wall all get this 5.0.
		/// </summary>
		public const double ToolboxWallThickness = 5.0;
		/// <summary>
		/// Base unit for most toolbox geometry: 32 gives a 48 by 32 room, a hitch centred at (24,
		/// 16) and a wall from (0, 16) to (48, 16).
		/// </summary>
		const double hitchWidth = 32.0;
		/// <summary>
		/// Passed as the size argument of FloorPlanSvg.GetSvgSize for every SVG entry, in both
		/// AddLibrary and AddSvg.
		/// </summary>
		const int svgSize = 40;
		/// <summary>
		/// 1.5 × 32 by 32, that is 48 by 32; the hitch and wall fields below are placed inside this
		/// same box.
		/// </summary>
		readonly Vector2D roomSize = new Vector2D(hitchWidth * 1.5, hitchWidth );
		/// <summary>
		/// (24, 16) is the centre of the 48 by 32 box, so a hitch of width 32 spans x from 8 to 40.
		/// </summary>
		readonly Vector2D hitchCenter = new Vector2D(hitchWidth * 0.75, hitchWidth * 0.5 );
		/// <summary>
		/// Start and end run along y = 16, the middle of the 48 by 32 box, giving a horizontal wall
		/// 48 long.
		/// </summary>
		readonly Vector2D wallStart = new Vector2D(0.0, hitchWidth * 0.5);
		readonly Vector2D wallEnd = new Vector2D(hitchWidth * 1.5, hitchWidth * 0.5);
		/// <summary>
		/// The group name and caption are the same for every subclass, so all floor-plan categories
		/// land in one group; only the caption goes through localization.
		/// </summary>
		protected override string GetGroupCaption() {
			return LocalizeGroup( "FloorPlans", "Floor plans" );
		}
		protected override string GetGroupName() {
			return "FloorPlans";
		}
		/// <summary>
		/// Subclasses add their own offsets to this value, so the categories shown get distinct
		/// values from 13010 (structure) to 13044 (corridor).
		/// </summary>
		public override int Priority {
			get {
				return 13000;
			}
		}
		protected override string GetLocalizeSectionName() {
			return "Belrelio.FloorPlans";
		}
		/// <summary>
		/// Overwrites Size and ActualThickness on the instance it receives, so every room shape
		/// gets the same 48 by 32 preview with 5.0 walls; each caller passes a fresh object.
		/// </summary>
		private void AddRoom( string name, FloorPlanRoomBase room) {
			room.Size = roomSize;
			room.ActualThickness = ToolboxWallThickness;
			AddItem(
				name,
				room );
		}
		/// <summary>
		/// Sets style, centre, width and thickness but not Kind, so a Kind given in the caller's
		/// object initializer survives: the initializer runs before this body. The thickness
		/// matches the default wall's 5.0.
		/// </summary>
		private void AddHitch( string name, FloorPlanHitch hitch) {
			hitch.StyleName = "Normal";
			hitch.Center = hitchCenter;
			hitch.AbsoluteWidth = hitchWidth;
			hitch.Thickness = ToolboxWallThickness;
			AddItem(
				name,
				hitch );
		}
		/// <summary>
		/// Every wall shares the same 48-long horizontal geometry and differs only in thickness;
		/// the default is the 5.0 constant.
		/// </summary>
		private void AddWall(string name, FloorPlanWall wall, double thickness = ToolboxWallThickness) {
			wall.StartPoint = wallStart;
			wall.EndPoint = wallEnd;
			wall.Thickness = thickness;
			AddItem(
				name,
				wall );
		}
		/// <summary>
		/// With hitchWidth 32 the points become start (20, 12) and end (10, 22), a step of (-10,
		/// +10), and the callout vector becomes (3, 4), length 5. Only kind and prefix vary between
		/// callers.
		/// </summary>
		private void AddRadiusDimension( string name, FloorPlanRadiusDimensionKind kind, string textPrefix)  {
			FloorPlanRadiusDimension radius = new FloorPlanRadiusDimension();
			radius.Kind = kind;
			radius.TextPrefix = textPrefix;
			radius.EndPoint = new Vector2D( hitchWidth * 0.3125, hitchWidth * 0.6875 );
			radius.StartPoint = new Vector2D(hitchWidth * 0.625, hitchWidth * 0.375);
			radius.CalloutVector = new Vector2D(hitchWidth * 0.09375, hitchWidth * 0.125);
			AddItem(
				name,
				radius );
		}
		/// <summary>
		/// The three shapes differ only in class; AddRoom gives them identical size and thickness.
		/// </summary>
		protected void AddRooms() {
			AddRoom( Localize( "SquareRoom", "Square room" ), new FloorPlanSquareRoom() );
			AddRoom( Localize( "LRoom", "*L* Room" ), new FloorPlanLRoom() );
			AddRoom( Localize( "TRoom", "*T* Room" ), new FloorPlanTRoom() );
		}
		/// <summary>
		/// Thicknesses 5.0 (default), 10.0 and 2.5, that is one, two and one half times the toolbox
		/// wall thickness.
		/// </summary>
		protected void AddWalls() {
			AddWall( Localize( "Wall" ), new FloorPlanWall() );
			AddWall( Localize( "ThickWall", "Thick wall" ), new FloorPlanWall(),  10.0 );
			AddWall( Localize( "FineWall", "Fine wall" ), new FloorPlanWall(), 2.5 );
		}
		/// <summary>
		/// Thirteen entries; Pocket and Bifold each appear twice, using the same class with Kind
		/// Single and Double.
		/// </summary>
		protected void AddDoors() {
			AddHitch( Localize( "Door" ), new FloorPlanSingleDoor() );
			AddHitch( Localize( "DoubleHungDoor", "Double hung door" ), new FloorPlanDoublehungDoor() );
			AddHitch( Localize( "DoubleDoor", "Double door" ), new FloorPlanDoubleDoor() );
			AddHitch( Localize( "UnevenDoor", "Uneven door" ), new FloorPlanUnevenDoor() );
			AddHitch( Localize( "OpposingDoor", "Opposing door" ), new FloorPlanOpposingDoor() );
			AddHitch( Localize( "Opening" ), new FloorPlanOpening() );
			AddHitch( Localize( "Revolving" ), new FloorPlanRevolving() );
			// Kind is set in the initializer, before AddHitch runs, and AddHitch leaves it
			// untouched.
			AddHitch( Localize( "Pocket" ), new FloorPlanPocket() { Kind = FloorPlanFlapKind.Single});
			AddHitch( Localize("DoublePocket", "Double pocket"), new FloorPlanPocket() { Kind = FloorPlanFlapKind.Double});
			AddHitch( Localize( "Bypass", "By-pass" ), new FloorPlanBypass() );
			AddHitch( Localize( "SlidingGlass", "Sliding glass" ), new FloorPlanSlidingGlass() );
			AddHitch( Localize( "Bifold", "Bifold" ), new FloorPlanBifold() { Kind = FloorPlanFlapKind.Single});
			AddHitch( Localize("DoubleBifold", "Double bifold"), new FloorPlanBifold() { Kind = FloorPlanFlapKind.Double});
		}
		/// <summary>
		/// The first window keeps whatever Kind FloorPlanWindow defaults to; the next two set
		/// Casement and Glider explicitly.
		/// </summary>
		protected void AddWindows() {
			AddHitch( Localize( "Window" ), new FloorPlanWindow() );
			AddHitch( Localize( "Casement" ), new FloorPlanWindow() { Kind = FloorPlanWindowKind.Casement});
			AddHitch( Localize( "GliderWindow", "Glider window" ), new FloorPlanWindow() { Kind = FloorPlanWindowKind.Glider});
			AddHitch( Localize( "GardenWindow", "Garden window" ), new FloorPlanGardenWindow() );
			// Added directly rather than through AddHitch, so it gets no hitch centre, width or
			// thickness; its 48 by 5 literals equal 1.5 × hitchWidth and ToolboxWallThickness
			// today but are not tied to them.
			AddItem(
				Localize( "WindowWall", "Window wall" ),
				new FloorPlanWindowWall() {
					Size = new Vector2D( 48.0, 5.0 ),
				}
			);
		}
		/// <summary>
		/// The beam's 48 by 16 is written as literals (1.5 and 0.5 × 32); the two columns share a
		/// hitchWidth square and differ only in Kind.
		/// </summary>
		protected void AddStructure() {
			AddItem(
				Localize( "Beam" ),
				new FloorPlanBeam() {
					Size = new Vector2D( 48.0, 16.0 ),
				});
			AddItem(
				Localize( "RectangularColumn", "Rectangular column" ),
				new FloorPlanColumn() {
					Size = new Vector2D( hitchWidth, hitchWidth ),
					Kind = FloorPlanColumnKind.Rectangular,
				} );
			AddItem(
				Localize( "CircularColumn", "Circular column" ),
				new FloorPlanColumn() {
					Size = new Vector2D( hitchWidth, hitchWidth ),
					Kind = FloorPlanColumnKind.Circular,
				} );
		}

		/// <summary>
		/// Every entry is built inline and passed to AddItem; the linear ones sit on the y = 32
		/// line or the x = 0 line of the 48 by 32 preview box, and all but the angle and ordinate
		/// entries use callout size 20.
		/// </summary>
		protected void AddDimensions() {

			// Spans the full width, (0, 32) to (48, 32); it is the only dimension here given a
			// StyleName.
			AddItem(
				Localize( "Horizontal" ),
				new FloorPlanLinearHorizontalDimension() {
					StartPoint = new Vector2D( 0.0, hitchWidth ),
					EndPoint = new Vector2D( 48.0, hitchWidth ),
					CalloutSize = 20.0,
					StyleName = "Indicator",
				} );
			// Shorter span, x from 15 to 32 × 0.9375 = 30, with the outside kind.
			AddItem(
				Localize( "HorizontalOutside", "Horizontal outside" ),
				new FloorPlanLinearHorizontalDimension() {
					StartPoint = new Vector2D( hitchWidth * 0.46875, hitchWidth ),
					EndPoint = new Vector2D( hitchWidth * 0.9375, hitchWidth ),
					CalloutSize = 20.0,
					Kind = FloorPlanLinearDimensionKind.OutSide,
				} );
			// Full height, (0, 0) to (0, 32).
			AddItem(
				Localize( "Vertical" ),
				new FloorPlanLinearVerticalDimension() {
					StartPoint = new Vector2D( 0.0, 0.0 ),
					EndPoint = new Vector2D( 0.0, hitchWidth ),
					CalloutSize = 20.0,
				});
			// Spans y from 10 to 20 with the outside kind.
			AddItem(
				Localize( "VerticalOutside", "Vertical outside" ),
				new FloorPlanLinearVerticalDimension() {
					StartPoint = new Vector2D( 0.0, hitchWidth * 0.3125 ),
					EndPoint = new Vector2D( 0.0, hitchWidth * 0.625 ),
					CalloutSize = 20.0,
					Kind = FloorPlanLinearDimensionKind.OutSide,
				} );
			// Runs from (20, 32) to (48, 15).
			AddItem(
				Localize("AlignedEven", "Aligned even"),
				new FloorPlanLinearEvenAlignedDimension() {
					StartPoint = new Vector2D( hitchWidth * 0.625, hitchWidth ),
					EndPoint = new Vector2D( 48.0, hitchWidth * 0.46875 ),
					CalloutSize = 20.0
				}
			);
			// Runs from (30, 32) to (48, 25) with the outside kind.
			AddItem(
				Localize("AlignedOutEven", "Aligned out even"),
				new FloorPlanLinearEvenAlignedDimension() {
					StartPoint = new Vector2D( hitchWidth * 0.9375, hitchWidth ),
					EndPoint = new Vector2D( 48.0, hitchWidth * 0.78125 ),
					CalloutSize = 20.0,
					Kind = FloorPlanLinearDimensionKind.OutSide,
				}
			);
			// CalloutWidth repeats the start and end literals instead of reading the properties,
			// so editing one pair means editing the other. Here (20, 32) − (48, 15) = (−28, 17),
			// length √1073 ≈ 32.76.
			AddItem(
				Localize("AlignedUneven", "Aligned uneven"),
				new FloorPlanLinearUnevenAlignedDimension() {
					StartPoint = new Vector2D( hitchWidth * 0.625, hitchWidth ),
					EndPoint = new Vector2D( 48.0, hitchWidth * 0.46875 ),
					CalloutSize = 20.0,
					CalloutSizeDifference = 0.0,
					CalloutWidth = ( new Vector2D( hitchWidth * 0.625, hitchWidth ) - new Vector2D( 48.0, hitchWidth * 0.46875 ) ).Length,
				}
			);
			// Same duplication as the entry above: (30, 32) − (48, 25) = (−18, 7), length √373 ≈
			// 19.31.
			AddItem(
				Localize("AlignedOutUneven", "Aligned out uneven"),
				new FloorPlanLinearUnevenAlignedDimension() {
					StartPoint = new Vector2D( hitchWidth * 0.9375, hitchWidth ),
					EndPoint = new Vector2D( 48.0, hitchWidth * 0.78125 ),
					CalloutSize = 20.0,
					CalloutSizeDifference = 0.0,
					CalloutWidth = ( new Vector2D( hitchWidth * 0.9375, hitchWidth ) - new Vector2D( 48.0, hitchWidth * 0.78125 ) ).Length,
					Kind = FloorPlanLinearDimensionKind.OutSide,
				}
			);
			// Five radius entries share the geometry from AddRadiusDimension; the radius kinds use
			// prefix "R", the diameter kinds "Ø".
			AddRadiusDimension( Localize( "ArcRadius", "Arc radius" ), FloorPlanRadiusDimensionKind.ArcRadius, "R" );
			AddRadiusDimension( Localize( "RadiusOutside", "Radius outside" ), FloorPlanRadiusDimensionKind.RadiusOutside, "R" );
			AddRadiusDimension( Localize( "Radius" ), FloorPlanRadiusDimensionKind.Radius, "R" );
			AddRadiusDimension( Localize( "Diameter" ), FloorPlanRadiusDimensionKind.Diameter, "Ø" );
			AddRadiusDimension( Localize( "DiameterOutside", "Diameter outside" ), FloorPlanRadiusDimensionKind.DiameterOutside, "Ø" );
			// The angle entries use plain literals not derived from hitchWidth: a 5-long base from
			// (5, 30) to (10, 30), 90°, callout 15; they differ only in Kind.
			AddItem(
				Localize( "AngleInside", "Angle inside"),
				new FloorPlanAngleDimension(){
					StartPoint = new Vector2D( 5, 30 ),
					EndPoint = new Vector2D( 10, 30 ),
					Angle = 90.0,
					CalloutSize = 15.0,
					Kind = FloorPlanLinearDimensionKind.InnerSide,
				} );
			AddItem(
				Localize( "AngleOutside", "Angle outside" ),
				new FloorPlanAngleDimension() {
					StartPoint = new Vector2D( 5, 30 ),
					EndPoint = new Vector2D( 10, 30 ),
					Angle = 90.0,
					CalloutSize = 15.0,
					Kind = FloorPlanLinearDimensionKind.OutSide,
				} );
			// The two ordinate entries differ in their points and Direction: horizontal runs (5,
			// 30) to (25, 30) with Right, vertical runs (30, 30) to (30, 5) with Down.
			AddItem(
				Localize( "OrdinateHorizontal", "Ordinate horizontal" ),
				new FloorPlanOrdinateDimension() {
					StartPoint = new Vector2D( 5, 30 ),
					EndPoint = new Vector2D( 25, 30 ),
					Direction = Direction.Right,
					CalloutSize = 15.0,
				} );
			AddItem(
				Localize( "OrdinateVertical", "Ordinate vertical" ),
				new FloorPlanOrdinateDimension() {
					StartPoint = new Vector2D( 30, 30 ),
					EndPoint = new Vector2D( 30, 5 ),
					Direction = Direction.Down,
					CalloutSize = 15.0,
				} );
		}
		
		/// <summary>
		/// One entry per key in FloorPlanSvg.KeyList, in the list's order; unlike AddSvg the raw
		/// key becomes the caption without Localize, and StrokeWidth is not set.
		/// </summary>
		protected void AddLibrary() {
			foreach (string key in FloorPlanSvg.KeyList)
				AddItem(
					key,
					new FloorPlanSvg() {
						SvgKey = key,
						Size = FloorPlanSvg.GetSvgSize( key, svgSize ),
					} );
		}
		
		/// <summary>
		/// The key does double duty: it goes to Localize for the caption and is stored as SvgKey
		/// and passed to GetSvgSize, so its spelling must match both the localization entries and
		/// the SVG keys.
		/// </summary>
		private void AddSvg(string key) {
			AddItem(
				Localize(key),
				new FloorPlanSvg() {
					SvgKey = key,
					Size = FloorPlanSvg.GetSvgSize( key, svgSize ),
					StrokeWidth = 1.0,
				} );
		}

		/// <summary>
		/// The widest list; the same keys recur in the narrower lists below, so renaming a key
		/// means changing it in every list that contains it.
		/// </summary>
		protected void AddFurnitureAllFurniture() {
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
		/// Used by the common furniture category builder.
		/// </summary>
		protected void AddFurnitureCommonFurniture() {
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
		/// Used by the Bathroom category builder.
		/// </summary>
		protected void AddFurnitureBathroom() {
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
		/// Used by the Bedroom category builder.
		/// </summary>
		protected void AddFurnitureBedroom() {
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
		/// Used by the Corridor category builder.
		/// </summary>
		protected void AddFurnitureCorridor() {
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
		/// Dining-room selection: tables, seats, plates and the range hood, among others.
		/// </summary>
		protected void AddFurnitureDinningRoom() {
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
		/// Hall selection, including conference tables, pianos, elevator and escalator.
		/// </summary>
		protected void AddFurnitureHall() {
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
		/// Kitchen selection, including ranges, oven, counters and sinks.
		/// </summary>
		protected void AddFurnitureKitchen() {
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
		/// Living-room selection, mostly seats, tables and pianos.
		/// </summary>
		protected void AddFurnitureLivingroom() {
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
		/// Office selection, including desks, counters and conference tables.
		/// </summary>
		protected void AddFurnitureOffice() {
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
		/// Grouped by item type rather than room, as are the lists that follow.
		/// </summary>
		protected void AddFurnitureAppliances() {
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
		/// Three keys, added in this order.
		/// </summary>
		protected void AddFurnitureBeds() {
			AddSvg("Adjustable bed");
			AddSvg("Couch");
			AddSvg("Signle bed");
		}
		
		/// <summary>
		/// Four storage keys.
		/// </summary>
		protected void AddFurnitureCabinets() {
			AddSvg("Chest");
			AddSvg("Double dresser");
			AddSvg("Storage unit");
			AddSvg("Triple dresser");
		}
		
		/// <summary>
		/// Bath, shower, toilet and sink keys, plus one table key.
		/// </summary>
		protected void AddFurnitureSanitaryEngineering() {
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
		/// Seat keys together with several sink keys, added in this order.
		/// </summary>
		protected void AddFurnitureSeats() {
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
		/// Every stair key used in this class, plus the escalator.
		/// </summary>
		protected void AddFurnitureStair() {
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
		/// Every table and desk key used in the room lists above, added in this order.
		/// </summary>
		protected void AddFurnitureTables() {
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
	}
}
