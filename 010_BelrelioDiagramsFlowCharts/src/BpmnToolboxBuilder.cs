/*
 * Defines the BPMN 1.2 toolbox builders. An abstract base holds the shared group name,
 * localization section, default style name and a set of helpers. Each helper creates preconfigured
 * BPMN shapes or connections and passes each one to AddItem with a caption built from localized
 * parts. Seven concrete builders each override the category name and caption, raise the base
 * Priority by their own offset, and call exactly one of the base's group helpers from
 * CreateElements. The helpers share only the connectionStart and connectionEnd fields, which set
 * the endpoints of every template connection.
 */
using System;
using Belrelio;
using Belrelio.Core;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Connections.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Shared base for the seven BPMN category builders. Everything here is common to the whole
    /// "Bpmn12" group, and each subclass adds its offset to the Priority of 11000.
    /// </summary>
    public abstract class BpmnToolboxBuilderBase : ToolboxBuilderBase
    {
        /// <summary>
        /// Endpoints given to every connection that AddConnection builds: a horizontal 48-unit
        /// segment from (0,0) to (48,0). The fields are protected and not readonly, so a subclass
        /// can change them before its connections are built.
        /// </summary>
        protected Vector2D connectionStart = new Vector2D(0, 0);
        protected Vector2D connectionEnd = new Vector2D(48, 0);

        protected override string GetGroupCaption()
        {
            return this.LocalizeGroup("Bpmn12", "Bpmn 1.2");
        }
        protected override string GetGroupName() => "Bpmn12";
        public override int Priority => 11000;
        protected override string GetLocalizeSectionName() => "Belrelio.Diagrams.FlowCharts.Bpmn";
        protected override string GetDefaultStyleName() => "Node";

        /// <summary>
        /// Builds a 32x32 event shape for one circle/image combination. The caption joins three
        /// localized parts with spaces: the image caption, the circle caption, then "Event". If
        /// those captions were "Timer" and "Start", the result would be "Timer Start Event".
        /// </summary>
        protected void AddBpmnEventItem(BpmnEventCircleType circleType, BpmnEventImageType imageType)
        {
            BpmnEvent c = new BpmnEvent();
            c.BpmnEventCircleType = circleType;
            c.BpmnEventImageType = imageType;
            c.Size = new Vector2D(32, 32);
            this.AddItem(this.Localize(BpmnEvent.GetEventCaption(imageType)) + " " + this.Localize(BpmnEvent.GetCircleCaption(circleType)) + " " + this.Localize("Event"), c);
        }
        /// <summary>
        /// Builds an activity with its event marker shown for one circle/image pair. isTransaction
        /// both marks the shape as a transaction and picks the caption prefix, so captions read
        /// "&lt;Transaction or Activity&gt; &lt;image&gt; &lt;circle&gt;". This puts the kind
        /// first, unlike AddBpmnEventItem, and no size is set here, unlike events.
        /// </summary>
        protected void AddBpmnActivityItem(BpmnEventCircleType circleType, BpmnEventImageType imageType, bool isTransaction)
        {
            BpmnActivity a = new BpmnActivity();
            a.ShowEvent = true;
            a.IsTransaction = isTransaction;
            a.BpmnEventCircleType = circleType;
            a.BpmnEventImageType = imageType;
            string kindCaption = isTransaction ? "Transaction" : "Activity";
            this.AddItem(this.Localize(kindCaption) + " " + this.Localize(BpmnEvent.GetEventCaption(imageType)) + " " + this.Localize(BpmnEvent.GetCircleCaption(circleType)), a);
        }
        /// <summary>
        /// Creates a spline connection template with the given caps and line pattern between the
        /// shared connectionStart and connectionEnd points. It uses the "Connection" style rather
        /// than the group's default style name. The name becomes the caption unchanged, so callers
        /// pass a string they have already localized.
        /// </summary>
        protected void AddConnection(string name, LineCap startCap, LineCap endCap, LinePattern linePattern)
        {
            string n = name;
            Connection c = new Connection() { StartCap = startCap, EndCap = endCap };
            c.StrokePattern = linePattern;
            c.StartPoint = connectionStart;
            c.EndPoint = connectionEnd;
            c.RouteType = ConnectionRouteType.Spline;
            c.StyleName = "Connection";
            this.AddItem(n, c);
        }
        /// <summary>
        /// Adds one event item per entry of BpmnEvent.ValidPairs, in that order, so only
        /// combinations listed there reach the toolbox.
        /// </summary>
        protected void AddEventGroup()
        {
            foreach (Tuple<BpmnEventCircleType, BpmnEventImageType> pair in BpmnEvent.ValidPairs)
                this.AddBpmnEventItem(pair.Item1, pair.Item2);
        }
        /// <summary>
        /// Adds a 24x32 data object, then three dotted association connections that differ only in
        /// their caps: no arrows, an arrow at the end, and arrows at both ends.
        /// </summary>
        protected void AddDataGroup()
        {
            string caption = this.Localize("Data");
            BpmnData data = new BpmnData();
            data.Size = new Vector2D(24, 32);
            this.AddItem(caption, data);
            
            this.AddConnection(this.Localize("UndirectAssociation", "Undirect association"), LineCap.Empty, LineCap.Empty, LinePattern.Dot);
            this.AddConnection(this.Localize("DirectAssociation", "Direct association"), LineCap.Empty, LineCap.Arrow3, LinePattern.Dot);
            this.AddConnection(this.Localize("BidirectAssociation", "Bidirect association"), LineCap.Arrow3, LineCap.Arrow3, LinePattern.Dot);
        }
        /// <summary>
        /// Adds one gateway for each integer 0 through 5 cast to BpmnGatewayType. A gateway value
        /// outside that range never appears unless the loop bound is changed.
        /// </summary>
        protected void AddGatewayGroup()
        {
            for (int i = 0; i < 6; i++)
            {
                string caption = this.Localize(BpmnGateway.GetTypeCaption((BpmnGatewayType)i)) + " " + this.Localize("Gateway");
                IDrawingElement element = new BpmnGateway() { BpmnGatewayType = (BpmnGatewayType)i, Size = new Vector2D(32, 32) };
                this.AddItem(caption, element);
            }
        }
        /// <summary>
        /// Builds the two documentation items. The "Group" is drawn as an activity with activity
        /// type None, a transparent fill and a dash-dot outline. The second item is a dashed
        /// callout text annotation.
        /// </summary>
        protected void AddDocumentationGroup()
        {
            IDrawingElement element;
            string caption = this.Localize("Group");
            BpmnActivity a = new BpmnActivity();
            a.BpmnActivityType = BpmnActivityType.None;
            a.Fill = new SolidFill(Color.Transparent);
            a.StrokePattern = LinePattern.DashDot;
            element = a;
            this.AddItem(caption, element);

            string captionText = this.Localize("TextAnnotation", "Text annotation");
            // The annotation is 48x10 with a 20-unit bracket, and its callout point (65,-8) lies
            // outside that box.
            IDrawingElement elementText = new Belrelio.Diagrams.AdvancedShapes.BracketText();
            ((Belrelio.Diagrams.AdvancedShapes.BracketText)elementText).StrokePattern = LinePattern.Dash;
            ((Belrelio.Diagrams.AdvancedShapes.BracketText)elementText).IsCallout = true;
            ((Belrelio.Diagrams.AdvancedShapes.BracketText)elementText).Size = new Vector2D(48, 10);
            ((Belrelio.Diagrams.AdvancedShapes.BracketText)elementText).AbsoluteBracketWidth = 20;
            ((Belrelio.Diagrams.AdvancedShapes.BracketText)elementText).ActualCalloutPoint = new Vector2D(65, -8);
            this.AddItem(captionText, elementText);
        }
        /// <summary>
        /// Adds six plain activities for BpmnActivityType values 0 through 5, then the three flow
        /// connections, then one event-bearing activity per valid event pair, in that order.
        /// </summary>
        protected void AddActivityGroup()
        {
            for (int i = 0; i < 6; i++)
            {
                string caption = this.Localize("Activity") + " " + this.Localize(BpmnActivity.GetTypeCaption((BpmnActivityType)i));
                IDrawingElement element = new BpmnActivity() { BpmnActivityType = (BpmnActivityType)i };
                this.AddItem(caption, element);
            }

            // All three flows are solid with an Arrow4 end cap. Only the start cap tells them
            // apart: none for sequence flow, a white diamond for conditional flow, and a
            // strikethrough for default flow.
            this.AddConnection(this.Localize("ActivitySequenceFlow", "Activity sequence flow"), LineCap.Empty, LineCap.Arrow4, LinePattern.Solid);
            this.AddConnection(this.Localize("ActivityConditionalFlow", "Activity conditional flow"), LineCap.WhiteDiamond, LineCap.Arrow4, LinePattern.Solid);
            this.AddConnection(this.Localize("ActivityDefaultFlow", "Activity default flow"), LineCap.Strikethrough, LineCap.Arrow4, LinePattern.Solid);

            foreach (Tuple<BpmnEventCircleType, BpmnEventImageType> pair in BpmnEvent.ValidPairs)
                this.AddBpmnActivityItem(pair.Item1, pair.Item2, false);
        }
        /// <summary>
        /// Adds one plain transaction before the per-pair transaction variants, mirroring the
        /// second half of AddActivityGroup with isTransaction set to true.
        /// </summary>
        protected void AddTransactionGroup()
        {
            this.AddItem(this.Localize("Transaction"), new BpmnActivity() { IsTransaction = true });
            foreach (Tuple<BpmnEventCircleType, BpmnEventImageType> pair in BpmnEvent.ValidPairs)
                this.AddBpmnActivityItem(pair.Item1, pair.Item2, true);
        }
        /// <summary>
        /// Adds horizontal and vertical versions of swimlane, header and separator, then the dotted
        /// message-flow connection. Sizes swap between orientations: a horizontal swimlane is 32x24
        /// and a vertical one is 24x32, and both have a 12-unit header.
        /// </summary>
        protected void AddSwimlaneGroup()
        {
            string captionSwimlaneA = this.Localize("SwimlaneHorizontal", "Swimlane horizontal");
            IDrawingElement elementSwimlaneA = new Swimlane() { Size = new Vector2D(32, 24), Orientation = SwimlaneOrientation.Horizontal, HeaderSize = 12 };
            this.AddItem(captionSwimlaneA, elementSwimlaneA);
            
            string captionSwimlaneB = this.Localize("SwimlaneVertical", "Swimlane vertical");
            IDrawingElement elementSwimlaneB = new Swimlane() { Size = new Belrelio.Vector2D(24, 32), Orientation = SwimlaneOrientation.Vertical, HeaderSize = 12 };
            this.AddItem(captionSwimlaneB, elementSwimlaneB);

            string captionHeaderA = this.Localize("HeaderHorizontal", "Header horizontal");
            // Headers are 12 units thick across their orientation: 12x32 when horizontal and 32x12
            // when vertical.
            IDrawingElement elementHeaderA = new SwimlaneHeader() { Size = new Belrelio.Vector2D(12, 32), Orientation = SwimlaneOrientation.Horizontal };
            this.AddItem(captionHeaderA, elementHeaderA);
            
            string captionHeaderB = this.Localize("HeaderVertical", "Header vertical");
            IDrawingElement elementHeaderB = new SwimlaneHeader() { Size = new Belrelio.Vector2D(32, 12), Orientation = SwimlaneOrientation.Vertical };
            this.AddItem(captionHeaderB, elementHeaderB);

            string captionSepA = this.Localize("SeparatorHorizontal", "Separator horizontal");
            // Each separator is a line through the middle of a 32-unit square: at y=16 when
            // horizontal and at x=16 when vertical.
            IDrawingElement elementSepA = new SwimlaneSeparator() { StartPoint = new Vector2D(0, 16), EndPoint = new Vector2D(32, 16) };
            this.AddItem(captionSepA, elementSepA);

            string captionSepB = this.Localize("SeparatorVertical", "Separator vertical");
            IDrawingElement elementSepB = new SwimlaneSeparator() { StartPoint = new Vector2D(16, 0), EndPoint = new Vector2D(16, 32) };
            this.AddItem(captionSepB, elementSepB);

            this.AddConnection(this.Localize("MessageFlow", "Message flow"), LineCap.WhiteCircle, LineCap.WhiteArrow2, LinePattern.Dot);
        }
    }
    /// <summary>
    /// The builders from here on differ only in category name, caption, priority offset and the one
    /// group helper they call. With the base Priority of 11000, their priorities run from 11010
    /// through 11070.
    /// </summary>
    public class BpmnToolboxBuilderEvents : BpmnToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("Events");
        protected override string GetCategoryName() => "Events";
        public override int Priority => base.Priority + 10;
        protected override void CreateElements()
        {
            this.AddEventGroup();
        }
    }
    public class BpmnToolboxBuilderGateway : BpmnToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("Gateway");
        protected override string GetCategoryName() => "Gateway";
        public override int Priority => base.Priority + 20;
        protected override void CreateElements()
        {
            this.AddGatewayGroup();
        }
    }
    public class BpmnToolboxBuilderActivities : BpmnToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("Activities");
        protected override string GetCategoryName() => "Activities";
        public override int Priority => base.Priority + 30;
        protected override void CreateElements()
        {
            this.AddActivityGroup();
        }
    }
    public class BpmnToolboxBuilderData : BpmnToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("Data");
        protected override string GetCategoryName() => "Data";
        public override int Priority => base.Priority + 40;
        protected override void CreateElements()
        {
            this.AddDataGroup();
        }
    }
    public class BpmnToolboxBuilderDocumentation : BpmnToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("Documentation");
        protected override string GetCategoryName() => "Documentation";
        public override int Priority => base.Priority + 50;
        protected override void CreateElements()
        {
            this.AddDocumentationGroup();
        }
    }
    public class BpmnToolboxBuilderSwimlanes : BpmnToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("Swimlanes");
        protected override string GetCategoryName() => "Swimlanes";
        public override int Priority => base.Priority + 60;
        protected override void CreateElements()
        {
            this.AddSwimlaneGroup();
        }
    }
    public class BpmnToolboxBuilderTransactions : BpmnToolboxBuilderBase
    {
        protected override string GetCategoryCaption() => this.Localize("Transactions");
        protected override string GetCategoryName() => "Transaction";
        public override int Priority => base.Priority + 70;
        protected override void CreateElements()
        {
            this.AddTransactionGroup();
        }
    }
}
