/*
 * Builds the palette of BPMN template items. An abstract base holds one routine per group; each
 * routine creates preconfigured shapes and connections and registers each one with AddItem under a
 * localized caption. Seven small subclasses each call one of those routines and supply their own
 * category name and caption. Each subclass's Priority adds a step of 10 to the base 11000, so the
 * categories run from 11010 (Events) to 11070 (Transactions). All subclasses share the group
 * caption, group name, localization section and default style from the base. Every connection
 * template takes its endpoints from the two shared fields, and the event, activity and transaction
 * groups draw their variants from BpmnEvent.ValidPairs.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams.AdvancedShapes;
namespace Belrelio.Diagrams.FlowCharts
{
	public abstract class BpmnToolboxBuilderBase: ToolboxBuilderBase
	{
		/// <summary>
		/// Start and end of every connection template made by AddConnection form a horizontal
		/// segment 48 units long; changing these fields changes every connection template in every
		/// category.
		/// </summary>
		protected Vector2D connectionStart = new Vector2D(0, 0);
		protected Vector2D connectionEnd = new Vector2D(48, 0);

        protected BpmnToolboxBuilderBase()
        {
        }

		protected override string GetGroupCaption()
		{
			return Localize("Bpmn12", "Bpmn 1.2");
		}

        protected override string GetGroupName()
        {
            return "Bpmn12";
        }

        /// <summary>
        /// Base value that each subclass offsets by a multiple of 10, giving every category a
        /// distinct priority.
        /// </summary>
        public override int Priority
        {
            get
            {
                return 11000;
            }
        }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Bpmn";
        }
        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

		/// <summary>
		/// The caption is the image caption, the circle caption and then "Event", each localized
		/// separately and joined with spaces; the shape size is fixed at 32 by 32.
		/// </summary>
		protected void AddBpmnEventItem(BpmnEventCircleType circleType, BpmnEventImageType imageType)
		{
			BpmnEvent bpmnEvent = new BpmnEvent();
			bpmnEvent.BpmnEventCircleType = circleType;
			bpmnEvent.BpmnEventImageType = imageType;
			bpmnEvent.Size = new Vector2D(32, 32);
			AddItem(Localize(BpmnEvent.GetEventCaption(imageType)) + " " + Localize(BpmnEvent.GetCircleCaption(circleType)) + " " + Localize("Event"), bpmnEvent);
		}

        /// <summary>
        /// Unlike AddBpmnEventItem, this sets no size and turns ShowEvent on so the activity
        /// carries the event marker; the caption starts with Activity or Transaction, depending on
        /// isTransaction, followed by the image and circle captions.
        /// </summary>
        protected void AddBpmnActivityItem(BpmnEventCircleType circleType, BpmnEventImageType imageType, bool isTransaction)
        {
			BpmnActivity activity = new BpmnActivity();
			activity.ShowEvent = true;
			activity.IsTransaction = isTransaction;
			activity.BpmnEventCircleType = circleType;
			activity.BpmnEventImageType = imageType;
			string activityCaption = isTransaction ? "Transaction" : "Activity";
			AddItem(Localize(activityCaption) + " " + Localize(BpmnEvent.GetEventCaption(imageType)) + " " + Localize(BpmnEvent.GetCircleCaption(circleType)), activity);
        }

		/// <summary>
		/// Builds a template connection with the given caps and dash pattern, orthogonal routing
		/// and the Connection style; the name is used as given, so callers localize it first.
		/// </summary>
		protected void AddConnection(String name, LineCap startCap, LineCap endCap, LinePattern linePattern)
		{
			String connectionName = name;
			Connection connection = new Connection();
			connection.StartCap = startCap;
			connection.EndCap = endCap;
			connection.StrokePattern = linePattern;
			connection.StartPoint = connectionStart;
			connection.EndPoint = connectionEnd;
			connection.RouteType = ConnectionRouteType.RectangleOrthogonal;
			connection.StyleName = "Connection";
			AddItem(connectionName, connection);
		}
		
		protected void AddEventGroup()
		{
			// Adds one item per pair in ValidPairs, in that order, so an empty set yields no event
			// items.
			foreach (Tuple<BpmnEventCircleType, BpmnEventImageType> valuePair in BpmnEvent.ValidPairs)
			{
				AddBpmnEventItem(valuePair.Item1, valuePair.Item2);
			}
		}
		protected void AddDataGroup()
		{
			String bpmnDataName = Localize("Data");
			BpmnData data = new BpmnData();
			data.Size = new Vector2D(24, 32);
			AddItem(bpmnDataName, data);			
			// Three dotted association variants: no arrows, an arrow at the end only, and arrows
			// at both ends.
			AddConnection(Localize("UndirectAssociation", "Undirect association"), LineCap.Empty, LineCap.Empty, LinePattern.Dot);
			AddConnection(Localize("DirectAssociation", "Direct association"), LineCap.Empty, LineCap.Arrow3, LinePattern.Dot);
			AddConnection(Localize("BidirectAssociation", "Bidirect association"), LineCap.Arrow3, LineCap.Arrow3, LinePattern.Dot);
		}

		protected void AddGatewayGroup()
		{
			// The loop casts the numeric values 0 through 5 to BpmnGatewayType, so a gateway type
			// with any other numeric value gets no item.
			for (int n = 0; n < 6; n++)
			{
				string gatewayName = Localize(BpmnGateway.GetTypeCaption((BpmnGatewayType)n)) + " " + Localize("Gateway");
				BpmnGateway gateway = new BpmnGateway();
				gateway.BpmnGatewayType = (BpmnGatewayType)n;
				gateway.Size = new Vector2D(32, 32);
				AddItem(gatewayName, gateway);
			}
		}
		protected void AddDocumentationGroup()
		{						
			String bpmnGroupName = Localize("Group");
			// The group item is an activity with no activity type and a transparent fill, so only
			// its dash-dot outline is visible.
			BpmnActivity groupActivity = new BpmnActivity();
			groupActivity.BpmnActivityType = BpmnActivityType.None;
			groupActivity.Fill = new SolidFill(System.Windows.Media.Colors.Transparent);
			groupActivity.StrokePattern = LinePattern.DashDot;
			AddItem(bpmnGroupName, groupActivity);

			String textAnnotation = Localize("TextAnnotation", "Text annotation");
			// The text annotation is a callout bracket with a dashed stroke, a 48 by 10 size, a
			// 20-unit bracket and its callout point at (65, -8).
			BracketText bValue = new BracketText();
			bValue.StrokePattern = LinePattern.Dash;
			bValue.IsCallout = true;
			bValue.Size = new Vector2D(48, 10);
			bValue.AbsoluteBracketWidth = 20;
			bValue.ActualCalloutPoint = new Vector2D(65, -8);
			AddItem(textAnnotation, bValue);
		}
		protected void AddActivityGroup()
		{
			// Adds six plain activities for BpmnActivityType values 0 to 5, then three flow
			// variants that all end in Arrow4: plain, conditional with a white diamond at the
			// start, and default with a strikethrough at the start. Last comes one event-bearing
			// activity per valid pair.
			for (int n = 0; n < 6; n++)
			{
				BpmnActivity activity = new BpmnActivity();
				activity.BpmnActivityType = (BpmnActivityType)n;
				AddItem(Localize("Activity") + " " +Localize(BpmnActivity.GetTypeCaption((BpmnActivityType)n)), activity);
			}
			AddConnection(Localize("ActivitySequenceFlow", "Activity sequence flow"), LineCap.Empty, LineCap.Arrow4, LinePattern.Solid);
			AddConnection(Localize("ActivityConditionalFlow", "Activity conditional flow"), LineCap.WhiteDiamond, LineCap.Arrow4, LinePattern.Solid);
			AddConnection(Localize("ActivityDefaultFlow", "Activity default flow"), LineCap.Strikethrough, LineCap.Arrow4, LinePattern.Solid);
			foreach (Tuple<BpmnEventCircleType, BpmnEventImageType> valuePair in BpmnEvent.ValidPairs)
			{
				AddBpmnActivityItem(valuePair.Item1, valuePair.Item2, false);
			}
		}

		protected void AddTransactionGroup()
		{
			// A plain transaction with no event comes first, then one transaction per valid event
			// pair.
			AddItem(Localize("Transaction"), new BpmnActivity { IsTransaction = true });
			foreach (Tuple<BpmnEventCircleType, BpmnEventImageType> valuePair in BpmnEvent.ValidPairs)
			{
				AddBpmnActivityItem(valuePair.Item1, valuePair.Item2, true);
			}
		}
		protected void AddSwimlaneGroup()
		{
			String horizontalSwimlanesName = Localize("SwimlaneHorizontal", "Swimlane horizontal"); 
			// The horizontal and vertical lanes swap their 32 by 24 size, and both use a 12-unit
			// header.
			Swimlane swimlane = new Swimlane();
			swimlane.Size = new Vector2D(32, 24);
			swimlane.Orientation = SwimlaneOrientation.Horizontal;
			swimlane.HeaderSize = 12;
			AddItem(horizontalSwimlanesName, swimlane);
			
			String verticalSwimlanesName = Localize("SwimlaneVertical", "Swimlane vertical"); 
			Swimlane swimlane2 = new Swimlane();
			swimlane2.Size = new Vector2D(24, 32);
			swimlane2.Orientation = SwimlaneOrientation.Vertical;
			swimlane2.HeaderSize = 12;
			AddItem(verticalSwimlanesName, swimlane2);
			
			String horizontalHeaderName = Localize("HeaderHorizontal", "Header horizontal"); 
			// Standalone headers are 12 thick: the horizontal one is 12 wide and 32 tall, the
			// vertical one 32 wide and 12 tall.
			SwimlaneHeader swimlane2header = new SwimlaneHeader();
			swimlane2header.Size = new Vector2D(12, 32);
			swimlane2header.Orientation = SwimlaneOrientation.Horizontal;
			AddItem(horizontalHeaderName, swimlane2header);
			
			String verticalHeaderName = Localize("HeaderVertical", "Header vertical"); 
			SwimlaneHeader swimlane2vheader = new SwimlaneHeader();
			swimlane2vheader.Size = new Vector2D(32, 12);
			swimlane2vheader.Orientation = SwimlaneOrientation.Vertical;
			AddItem(verticalHeaderName, swimlane2vheader);
			
			String horizontalSeparatorName = Localize("SeparatorHorizontal", "Separator horizontal");
			SwimlaneSeparator swimlaneSeparator = new SwimlaneSeparator();
			// Separators cross the middle of a 32-unit square: the horizontal one at y 16, the
			// vertical one at x 16.
			swimlaneSeparator.StartPoint = new Vector2D(0, 16);
			swimlaneSeparator.EndPoint = new Vector2D(32, 16);
			AddItem(horizontalSeparatorName, swimlaneSeparator);
			
			String verticalSeparatorName = Localize("SeparatorVertical", "Separator vertical");
			SwimlaneSeparator swimlaneVSeparator = new SwimlaneSeparator();
			swimlaneVSeparator.StartPoint = new Vector2D(16, 0);
			swimlaneVSeparator.EndPoint = new Vector2D(16, 32);
			AddItem(verticalSeparatorName, swimlaneVSeparator);
			
			// Message flow is dotted, with a white circle at the start and a white arrow at the
			// end; it uses the same endpoints as every other connection template.
			AddConnection(Localize("MessageFlow", "Message flow"), LineCap.WhiteCircle, LineCap.WhiteArrow2, LinePattern.Dot);
		}
	}

	/// <summary>
	/// Events category at priority 11010, filled by AddEventGroup.
	/// </summary>
	public class BpmnToolboxBuilderEvents: BpmnToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Events");
		}

		protected override string GetCategoryName()
		{
			return "Events";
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
			AddEventGroup();
		}
	}
	public class BpmnToolboxBuilderGateway : BpmnToolboxBuilderBase
	{

		protected override string GetCategoryCaption()
		{
			return Localize("Gateway");
		}
		
		protected override string GetCategoryName()
		{
			return "Gateway";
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
			AddGatewayGroup();
		}
		
	}
	public class BpmnToolboxBuilderActivities : BpmnToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Activities");
		}
		
		protected override string GetCategoryName()
		{
			return "Activities";
		}
		
		public override int Priority
		{
			get
			{
				return base.Priority + 30;
			}
		}
		
		protected override void CreateElements()
		{
			AddActivityGroup();
		}
	}
	public class BpmnToolboxBuilderData : BpmnToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Data");
		}

		protected override string GetCategoryName()
		{
			return "Data";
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
			AddDataGroup();
		}
	}
	public class BpmnToolboxBuilderDocumentation : BpmnToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Documentation");
		}
		
		protected override string GetCategoryName()
		{
			return "Documentation";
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
			AddDocumentationGroup();
		}
	}
	public class BpmnToolboxBuilderSwimlanes : BpmnToolboxBuilderBase
	{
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
				return base.Priority + 60;
			}
		}
		
		protected override void CreateElements()
		{
			AddSwimlaneGroup();
		}
	}

	/// <summary>
	/// Transactions category at priority 11070; its category name is the singular Transaction,
	/// while the caption key is Transactions.
	/// </summary>
	public class BpmnToolboxBuilderTransactions: BpmnToolboxBuilderBase
	{
		protected override string GetCategoryCaption()
		{
			return Localize("Transactions");
		}

		protected override string GetCategoryName()
		{
			return "Transaction";
		}
		public override int Priority
		{
			get
			{
				return base.Priority + 70;
			}
		}

		protected override void CreateElements()
		{
			AddTransactionGroup();
		}
	}
}
