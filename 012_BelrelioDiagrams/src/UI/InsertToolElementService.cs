/*
 * Builds the set of elements a user can insert from the toolbox. CreateGroup assembles one
 * ToolboxGroup with three categories (basic shapes, flowcharts, floor-plan dimensioning), each
 * filled with prototype elements that already carry sizes, points and fills. Every entry passes
 * through CreateItem, either directly or through CreateRadiusDimension, which fills in a default
 * size and style and copies the caption into the element's name. Captions come from Localize. No
 * state is kept between calls, so each CreateGroup call builds fresh element instances.
 */
namespace Belrelio.Diagrams.UI
{
	using Belrelio;
	using Belrelio.Drawing;
	using Belrelio.Diagrams;
	using Belrelio.Diagrams.AdvancedShapes;
	using Belrelio.Diagrams.FlowCharts;
	using Belrelio.Diagrams.FloorPlans;
	
	public class InsertToolElementService : IInsertToolElementsService
	{
		/// <summary>
		/// The name is passed as the fallback, so a missing translation shows the key itself, for
		/// example "Gear".
		/// </summary>
		private string Localize(string section, string name)
		{
			return LocalizationService.Current.GetString(section, name, name);
		}

		/// <summary>
		/// Changes the given element in place before wrapping it. The size check looks only at the
		/// width: an element whose Size is (0, 10) is replaced with 48 by 24, while one sized (40,
		/// 0) is kept. Elements created here without a Size get 48 by 24 only if their width is
		/// still zero at this point.
		/// </summary>
		private ToolboxItem CreateItem(string caption, IDrawingElement element)
		{
			IRectangleElement rect = element as IRectangleElement;
			if (rect != null)
			{
				if (rect.Size.X == 0)
				{
					rect.Size = new Vector2D(48, 24);
				}
			}
			// A style that is null, empty or whitespace becomes "Normal". Any other style name is
			// left untouched.
			StyledAutomated styled = element as StyledAutomated;
			if (styled != null)
			{
				if (string.IsNullOrWhiteSpace(styled.StyleName))
				{
					styled.StyleName = "Normal";
				}
			}
			// The caption overwrites any name the element already had, so placed copies are named
			// after their toolbox entry.
			INamed named = element as INamed;
			if (named != null)
			{
				named.Name = caption;
			}
			// The configured element becomes the prototype, so every default set above is part of
			// what the entry carries.
			return new PrototypeToolboxItem(caption, element);
		}

		/// <summary>
		/// Every radius and diameter entry gets the same geometry: from (20, 12) to (10, 22) is a
		/// span of about 14.14 units, and the callout vector (3, 4) has length 5. Only the kind and
		/// the text prefix ("R" or "Ø") differ between entries. A new SolidFill of the same dark
		/// grey is created on each call instead of using the shared backFill.
		/// </summary>
		ToolboxItem CreateRadiusDimension(string name, FloorPlanRadiusDimensionKind kind, string textPrefix)
		{
			FloorPlanRadiusDimension dim = new FloorPlanRadiusDimension();
			dim.Kind = kind;
			dim.TextPrefix = textPrefix;
			dim.EndPoint = new Vector2D(10, 22);
			dim.StartPoint = new Vector2D(20, 12);
			dim.CalloutVector = new Vector2D(3, 4);
			dim.TextBackground = new SolidFill(Color.FromArgb(255, 50, 50, 50));
			return CreateItem(name, dim);
		}

		public ToolboxGroup CreateGroup()
		{
			// RectSize is used by the radial shapes (star, n-gon, ring, arc, slices, gear).
			// NGonSize, at 40 by 32, is used by the rectangle, ellipse and text label.
			var RectSize = new Vector2D(32, 32);
			var NGonSize = new Vector2D(40, 32);

			// One fill instance is shared by every linear, angle and ordinate dimension built in
			// this call.
			Drawing.FillPattern backFill = new Drawing.SolidFill(Color.FromArgb(255, 50, 50, 50));
			ToolboxGroup result = new ToolboxGroup();
			// Entries appear in the order they are listed. The text entry gets a transparent
			// stroke and uses its own localized caption as its initial text.
			result.Items.Add(new ToolboxCategory("", this.Localize("Belrelio.Diagrams", "BasicShapes"))
			{
				Items =
				{
					this.CreateItem(this.Localize("Belrelio.Diagrams", "Rectangle"), new RectangleBlock() {Size = NGonSize}),
					this.CreateItem(this.Localize("Belrelio.Diagrams", "Ellipse"), new EllipseBlock() {Size = NGonSize}),
					this.CreateItem(this.Localize("Tools", "Line"), new LinePrimitive() { StartPoint = new Vector2D(4, 0), EndPoint = new Vector2D(36, 32) }),
					this.CreateItem(this.Localize("Belrelio.Diagrams", "Text"), new TextLabelBlock() { Size = NGonSize, Stroke = new SolidFill(Color.Transparent), Text = this.Localize("Belrelio.Diagrams", "Text") }),
					this.CreateItem(this.Localize("Belrelio.Diagrams", "Star"), new Star() { Size = RectSize }),
					this.CreateItem(this.Localize("Belrelio.Diagrams", "NGon"), new NGon() { Size = RectSize }),
					this.CreateItem(this.Localize("Belrelio.Diagrams", "Ring"), new Ring() { Size = RectSize, AbsoluteWidth = 10 }),
					this.CreateItem(this.Localize("Belrelio.Diagrams", "Arc"), new Arc() { Size = RectSize }),
					this.CreateItem(this.Localize("Belrelio.Diagrams", "PieSlice"), new PieSlice() { Size = RectSize }),
					this.CreateItem(this.Localize("Belrelio.Diagrams", "DonutSlice"), new DonutSlice() { Size = RectSize, AbsoluteWidth = 10 }),
					this.CreateItem(this.Localize("Belrelio.Diagrams", "Gear"), new Gear() { Size = RectSize }),
				}
			});
			// Only the on-page reference gets an explicit 32 by 32 size. The other flowchart
			// prototypes rely on their own default size, or on CreateItem's fallback when their
			// width is zero.
			result.Items.Add(new ToolboxCategory("", this.Localize("ToolboxGroups", "FlowCharts"))
			{
				Items =
				{
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "Terminator"), new FlowChartTerminator()),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "Process"), new FlowChartProcess()),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "Document"), new FlowChartDocument()),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "Decision"), new FlowChartDecision()),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "Data"), new FlowChartData()),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "Delay"), new FlowChartDelay()),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "MultiDocument"), new FlowChartMultiDocument()),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "Display"), new FlowChartDisplay()),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "OnPageReference"), new FlowChartOnPageReference() { Size = new Vector2D(32, 32) }),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "OffPageReference"), new FlowChartOffPageReference()),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "PredefinedProcess"), new FlowChartPredefinedProcess()),
					this.CreateItem(this.Localize("Belrelio.Diagrams.FlowCharts.FlowCharts", "AlternateProcess"), new FlowChartAlternateProcess()),
				}
			});
			// The "Outside" variants use shorter spans than their inside counterparts. For the
			// uneven aligned dimensions, CalloutWidth is the distance between the two points. From
			// (20, 32) to (48, 15) the difference is (-28, 17), length √1073 ≈ 32.76. From (30,
			// 32) to (48, 25) it is (-18, 7), length √373 ≈ 19.31.
			result.Items.Add(new ToolboxCategory("", this.Localize("Belrelio.FloorPlans", "Dimensioning"))
			{
				Items =
				{
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "Horizontal"), new FloorPlanLinearHorizontalDimension() { StartPoint = new Vector2D(0, 32), EndPoint = new Vector2D(48, 32), CalloutSize = 20, TextBackground = backFill }),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "HorizontalOutside"), new FloorPlanLinearHorizontalDimension() { StartPoint = new Vector2D(15, 32), EndPoint = new Vector2D(30, 32), CalloutSize = 20, Kind = FloorPlanLinearDimensionKind.Outside, TextBackground = backFill }),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "Vertical"), new FloorPlanLinearVerticalDimension() { StartPoint = new Vector2D(0, 0), EndPoint = new Vector2D(0, 32), CalloutSize = 20, TextBackground = backFill }),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "VerticalOutside"), new FloorPlanLinearVerticalDimension() { StartPoint = new Vector2D(0, 10), EndPoint = new Vector2D(0, 20), CalloutSize = 20, Kind = FloorPlanLinearDimensionKind.Outside, TextBackground = backFill }),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "AlignedEven"), new FloorPlanLinearEvenAlignedDimension() { StartPoint = new Vector2D(20, 32), EndPoint = new Vector2D(48, 15), CalloutSize = 20, TextBackground = backFill }),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "AlignedOutEven"), new FloorPlanLinearEvenAlignedDimension() { StartPoint = new Vector2D(30, 32), EndPoint = new Vector2D(48, 25), CalloutSize = 20, Kind = FloorPlanLinearDimensionKind.Outside, TextBackground = backFill }),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "AlignedUneven"), new FloorPlanLinearUnevenAlignedDimension() { StartPoint = new Vector2D(20, 32), EndPoint = new Vector2D(48, 15), CalloutSize = 20, CalloutSizeDifference = 0, CalloutWidth = (new Vector2D(20, 32) - new Vector2D(48,15)).Length, TextBackground = backFill }),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "AlignedOutUneven"), new FloorPlanLinearUnevenAlignedDimension() { StartPoint = new Vector2D(30, 32), EndPoint = new Vector2D(48, 25), CalloutSize = 20, CalloutSizeDifference = 0, CalloutWidth = (new Vector2D(30, 32) - new Vector2D(48,25)).Length, Kind = FloorPlanLinearDimensionKind.Outside, TextBackground = backFill }),
					this.CreateRadiusDimension(this.Localize("Belrelio.FloorPlans", "ArcRadius"), FloorPlanRadiusDimensionKind.Arc, "R"),
					this.CreateRadiusDimension(this.Localize("Belrelio.FloorPlans", "RadiusOutside"), FloorPlanRadiusDimensionKind.OutsideRadius, "R"),
					this.CreateRadiusDimension(this.Localize("Belrelio.FloorPlans", "Radius"), FloorPlanRadiusDimensionKind.InsideRadius, "R"),
					this.CreateRadiusDimension(this.Localize("Belrelio.FloorPlans", "Diameter"), FloorPlanRadiusDimensionKind.InsideDiameter, "Ø"),
					this.CreateRadiusDimension(this.Localize("Belrelio.FloorPlans", "DiameterOutside"), FloorPlanRadiusDimensionKind.OutsideDiameter, "Ø"),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "AngleInside"), new FloorPlanAngleDimension() { StartPoint = new Vector2D(5, 30), EndPoint = new Vector2D(10, 30), Angle = 90, CalloutSize = 15, Kind = FloorPlanLinearDimensionKind.Inside, TextBackground = backFill }),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "AngleOutside"), new FloorPlanAngleDimension() { StartPoint = new Vector2D(5, 30), EndPoint = new Vector2D(10, 30), Angle = 90, CalloutSize = 15, Kind = FloorPlanLinearDimensionKind.Outside, TextBackground = backFill }),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "OrdinateHorizontal"), new FloorPlanOrdinateDimension() { StartPoint = new Vector2D(5, 30), EndPoint = new Vector2D(25, 30), Direction = Direction.Horizontal, CalloutSize = 15, TextBackground = backFill }),
					this.CreateItem(this.Localize("Belrelio.FloorPlans", "OrdinateVertical"), new FloorPlanOrdinateDimension() { StartPoint = new Vector2D(30, 30), EndPoint = new Vector2D(30, 5), Direction = Direction.Vertical, CalloutSize = 15, TextBackground = backFill }),
				}
			});
			// The categories keep the order they were added in: basic shapes, flowcharts,
			// dimensioning.
			return result;
		}
	}
}
