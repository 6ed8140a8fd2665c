/*
 * Builds the BPMN 1.2 toolbox categories with the same structure as the 2.0 builders, grouped
 * under "Bpmn12" with a base priority of 11000. The abstract base creates each prototype shape,
 * composes its localized caption and passes both to AddItem. Each of the seven subclasses chooses
 * a category name and a priority offset and calls one group helper from CreateElements. Event and
 * activity variants are generated from BpmnEvent.ValidPairs. Activities mark a transaction with a
 * boolean rather than a kind enumeration, so one helper serves both the Activities and the
 * Transactions categories.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    public abstract class BpmnToolboxBuilderBase : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            return LocalizeGroup("Bpmn12", "Bpmn 1.2");
        }
        protected override string GetGroupName()
        {
            return "Bpmn12";
        }

        /// <summary>
        /// Offsets +10 to +70 give priorities 11010 to 11070, all below the 12000 base used by the
        /// BPMN 2.0 builders.
        /// </summary>
        public override int Priority => 11000;

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Bpmn";
        }

        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        /// <summary>
        /// Shared endpoints for every AddConnection sample: a horizontal span of 48 units starting
        /// at the origin.
        /// </summary>
        protected Vector2D connectionStart = new Vector2D(0, 0);
        protected Vector2D connectionEnd = new Vector2D(48, 0);

        /// <summary>
        /// Builds a 32×32 event whose caption reads image caption, circle caption, then "Event",
        /// each localized separately.
        /// </summary>
        protected void AddBpmnEventItem(BpmnEventCircleType circleType, BpmnEventImageType imageType)
        {
            BpmnEvent bpmnEvent = new BpmnEvent();
            bpmnEvent.BpmnEventCircleType = circleType;
            bpmnEvent.BpmnEventImageType = imageType;
            bpmnEvent.Size = new Vector2D(32, 32);
            string caption = Localize(BpmnEvent.GetEventCaption(imageType)) + " " + Localize(BpmnEvent.GetCircleCaption(circleType)) + " " + Localize("Event");
            AddItem(caption, bpmnEvent);
        }

        /// <summary>
        /// isTransaction both sets the IsTransaction flag and picks the caption prefix
        /// "Transaction" or "Activity". No size is set, so the activity keeps its default size.
        /// </summary>
        protected void AddBpmnActivityItem(BpmnEventCircleType circleType, BpmnEventImageType imageType, bool isTransaction)
        {
            BpmnActivity bpmnActivity = new BpmnActivity();
            bpmnActivity.ShowEvent = true;
            bpmnActivity.IsTransaction = isTransaction;
            bpmnActivity.BpmnEventCircleType = circleType;
            bpmnActivity.BpmnEventImageType = imageType;
            string baseString = isTransaction ? "Transaction" : "Activity";
            string caption = Localize(baseString) + " " + Localize(BpmnEvent.GetEventCaption(imageType)) + " " + Localize(BpmnEvent.GetCircleCaption(circleType));
            AddItem(caption, bpmnActivity);
        }

        /// <summary>
        /// Connections differ only in caps and stroke pattern. Routing is always CurveLine and the
        /// style is always "Connection".
        /// </summary>
        protected void AddConnection(string name, LineCap startCap, LineCap endCap, LinePattern linePattern)
        {
            AddItem(name, new Connection { StartCap = startCap, EndCap = endCap, StrokePattern = linePattern, StartPoint = connectionStart, EndPoint = connectionEnd, RouteType = Belrelio.Drawing.Connections.ConnectionRouteType.CurveLine, StyleName = "Connection" });
        }

        /// <summary>
        /// One event item per entry of BpmnEvent.ValidPairs, in that collection's order.
        /// </summary>
        protected void AddEventGroup()
        {
            foreach (Tuple<BpmnEventCircleType, BpmnEventImageType> pair in BpmnEvent.ValidPairs)
            {
                AddBpmnEventItem(pair.Item1, pair.Item2);
            }
        }

        /// <summary>
        /// One 24×32 data shape followed by the three dotted associations, whose Arrow3 caps go on
        /// neither end, the end only, or both ends.
        /// </summary>
        protected void AddDataGroup()
        {
            AddItem(Localize("Data"), new BpmnData{ Size = new Vector2D(24, 32) });
            AddConnection(Localize("UndirectAssociation", "Undirect association"), LineCap.Empty, LineCap.Empty, LinePattern.Dot);
            AddConnection(Localize("DirectAssociation", "Direct association"), LineCap.Empty, LineCap.Arrow3, LinePattern.Dot);
            AddConnection(Localize("BidirectAssociation", "Bidirect association"), LineCap.Arrow3, LineCap.Arrow3, LinePattern.Dot);
        }

        protected void AddGatewayGroup()
        {
            // Casts 0 through 5 to BpmnGatewayType, so six gateway types must exist. Each gateway
            // is 32×32 and captioned "<type> Gateway".
            for (int i = 0; i < 6; i++)
            {
                AddItem(Localize(BpmnGateway.GetTypeCaption((BpmnGatewayType)i)) + " " + Localize("Gateway"), new BpmnGateway{ BpmnGatewayType=(BpmnGatewayType)i, Size = new Vector2D(32, 32) });
            }
        }

        protected void AddDocumentationGroup()
        {
            // Group is a Task-type activity made transparent with a DashDot outline.
            AddItem(Localize("Group"), new BpmnActivity { BpmnActivityType = BpmnActivityType.Task, Fill = new SolidFill(Color.Transparent), StrokePattern = LinePattern.DashDot });
            // Same callout settings as the BPMN 2.0 text annotation: 48×10, a bracket 20 wide, and
            // the callout point at (65, -8).
            AddItem(Localize("TextAnnotation", "Text annotation"), new AdvancedShapes.BracketText { StrokePattern = LinePattern.Dash, IsCallout = true, Size = new Vector2D(48, 10), AbsoluteBracketWidth = 20, ActualCalloutPoint = new Vector2D(65, -8) });
        }

        /// <summary>
        /// The six activity types 0 to 5 come first, then the three flows, then the event-carrying
        /// activities. This order differs from BPMN 2.0, where the flows lead. With N valid pairs
        /// the category holds 9 + N items.
        /// </summary>
        protected void AddActivityGroup()
        {
            for (int i = 0; i < 6; i++)
            {
                AddItem(Localize("Activity") + " " + Localize(BpmnActivity.GetTypeCaption((BpmnActivityType)i)), new BpmnActivity { BpmnActivityType=(BpmnActivityType)i });
            }
            // The flows are solid with an Arrow4 end. Conditional flow adds a WhiteDiamond start
            // and default flow adds a Strikethrough start.
            AddConnection(Localize("ActivitySequenceFlow", "Activity sequence flow"), LineCap.Empty, LineCap.Arrow4, LinePattern.Solid);
            AddConnection(Localize("ActivityConditionalFlow", "Activity conditional flow"), LineCap.WhiteDiamond, LineCap.Arrow4, LinePattern.Solid);
            AddConnection(Localize("ActivityDefaultFlow", "Activity default flow"), LineCap.Strikethrough, LineCap.Arrow4, LinePattern.Solid);
            foreach (Tuple<BpmnEventCircleType, BpmnEventImageType> pair in BpmnEvent.ValidPairs)
            {
                // Passing false gives these items the "Activity" caption prefix and leaves
                // IsTransaction off.
                AddBpmnActivityItem(pair.Item1, pair.Item2, false);
            }
        }

        /// <summary>
        /// Adds a plain transaction first, then one transaction per valid pair, giving N + 1 items.
        /// </summary>
        protected void AddTransactionGroup()
        {
            AddItem(Localize("Transaction"), new BpmnActivity { IsTransaction = true });
            foreach (Tuple<BpmnEventCircleType, BpmnEventImageType> pair in BpmnEvent.ValidPairs)
            {
                AddBpmnActivityItem(pair.Item1, pair.Item2, true);
            }
        }

        /// <summary>
        /// Same swimlane, header, separator and message-flow samples as the BPMN 2.0 Swimlanes
        /// category, with matching sizes and caps.
        /// </summary>
        protected void AddSwimlaneGroup()
        {
            AddItem(Localize("SwimlaneHorizontal", "Swimlane horizontal"), new Swimlane { Size = new Vector2D(32, 24), Orientation = SwimlaneOrientation.Horizontal, HeaderSize = 12 });
            AddItem(Localize("SwimlaneVertical", "Swimlane vertical"), new Swimlane { Size = new Vector2D(24, 32), Orientation = SwimlaneOrientation.Vertical, HeaderSize = 12 });
            AddItem(Localize("HeaderHorizontal", "Header horizontal"), new SwimlaneHeader { Size = new Vector2D(12, 32), Orientation = SwimlaneOrientation.Horizontal });
            AddItem(Localize("HeaderVertical", "Header vertical"), new SwimlaneHeader { Size = new Vector2D(32, 12), Orientation = SwimlaneOrientation.Vertical });
            AddItem(Localize("SeparatorHorizontal", "Separator horizontal"), new SwimlaneSeparator { StartPoint = new Vector2D(0, 16), EndPoint = new Vector2D(32, 16) });
            AddItem(Localize("SeparatorVertical", "Separator vertical"), new SwimlaneSeparator { StartPoint = new Vector2D(16, 0), EndPoint = new Vector2D(16, 32) });
            AddConnection(Localize("MessageFlow", "Message flow"), LineCap.WhiteCircle, LineCap.WhiteArrow2, LinePattern.Dot);
        }
    }

    public class BpmnToolboxBuilderEvents : BpmnToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Events");
        }
        protected override string GetCategoryName()
        {
            return "Events";
        }

        public override int Priority => base.Priority + 10;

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

        public override int Priority => base.Priority + 20;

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

        public override int Priority => base.Priority + 30;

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

        public override int Priority => base.Priority + 40;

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

        public override int Priority => base.Priority + 50;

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

        public override int Priority => base.Priority + 60;

        protected override void CreateElements()
        {
            AddSwimlaneGroup();
        }
    }

    public class BpmnToolboxBuilderTransactions : BpmnToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Transactions");
        }
        /// <summary>
        /// The category key is "Transaction" while the caption key is "Transactions". Anything that
        /// looks the category up by name must use the singular key.
        /// </summary>
        protected override string GetCategoryName()
        {
            return "Transaction";
        }

        public override int Priority => base.Priority + 70;

        protected override void CreateElements()
        {
            AddTransactionGroup();
        }
    }
}
