/*
 * Builds the BPMN 2.0 toolbox. The abstract base supplies the shared group name and caption,
 * localization section, default style and base priority, plus helpers that create preconfigured
 * shapes and connectors and register each through AddItem with a caption built from localized
 * pieces. Each concrete builder overrides only its category name and caption, adds an offset to
 * the base priority, and calls one group helper from CreateElements. Event and activity groups
 * both walk Bpmn2Event.ValidPairs, and every connector uses the connectionStart and connectionEnd
 * fields.
 */
using System.Collections.Generic;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using SolidFill = Belrelio.Drawing.SolidFill;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Subclasses in this file supply the category name, the category caption and CreateElements.
    /// Everything else about the BPMN group is shared from here.
    /// </summary>
    public abstract class Bpmn2ToolboxBuilderBase : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            // The caption is looked up under the same key that GetGroupName returns, so both stay
            // tied to "Bpmn20".
            return Localize("Bpmn20", "Bmpn 2.0");
        }

        protected override string GetGroupName()
        {
            return "Bpmn20";
        }

        /// <summary>
        /// Subclasses add 10 to 120 to this value, so the categories get priorities 12010 through
        /// 12120, with nothing between 12070 and 12100.
        /// </summary>
        public override int Priority
        {
            get { return 12000; }
        }

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Bpmn";
        }

        protected override string GetDefaultStyleName()
        {
            // Shapes use this style unless they set their own. AddConnection sets StyleName
            // "Connection" on every connector it creates.
            return "Node";
        }

        /// <summary>
        /// Events are fixed at 32x32. The caption joins the localized image caption, the localized
        /// circle caption and the localized word "Event", each separated by a space.
        /// </summary>
        protected void AddBpmnEvent2Item(Bpmn2EventCircleType circleType, Bpmn2EventImageType imageType)
        {
            var element = new Bpmn2Event {Bpmn2EventCircleType = circleType, Bpmn2EventImageType = imageType, Size = new Belrelio.Vector2D(32, 32)};
            AddItem(Localize(Bpmn2Event.GetEventCaption(imageType)) + " " + Localize(Bpmn2Event.GetCircleCaption(circleType)) + " " + Localize("Event"), element);
        }

        /// <summary>
        /// ShowEvent is set so the activity draws its event. Size is not set, so the shape keeps
        /// the Bpmn2Activity default. Unlike an event caption, this one starts with the activity
        /// kind and has no trailing "Event" word.
        /// </summary>
        protected void AddBpmn2ActivityItem(Bpmn2EventCircleType circleType, Bpmn2EventImageType imageType, Bpmn2ActivityKind activityKind)
        {
            var element = new Bpmn2Activity {ShowEvent = true, Bpmn2ActivityKind = activityKind, Bpmn2EventCircleType = circleType, Bpmn2EventImageType = imageType};
            var kindCaption = Bpmn2Activity.GetKindCaption(activityKind);
            AddItem(Localize(kindCaption) + " " + Localize(Bpmn2Event.GetEventCaption(imageType)) + " " + Localize(Bpmn2Event.GetCircleCaption(circleType)), element);
        }

        /// <summary>
        /// The name is used as the caption unchanged, so callers pass text that is already
        /// localized. With the default fields, each connector runs from (0,0) to (48,0), a 48-unit
        /// horizontal line with cascaded routing.
        /// </summary>
        protected void AddConnection(string name, LineCap startCap, LineCap endCap, LinePattern linePattern)
        {
            string caption = name;
            var element = new Connection {StartCap = startCap, EndCap = endCap, StrokePattern = linePattern, StartPoint = connectionStart, EndPoint = connectionEnd, RouteType = Belrelio.Drawing.Connections.ConnectionRouteType.Cascaded, StyleName = "Connection"};
            AddItem(caption, element);
        }

        protected void AddEventGroup()
        {
            // One item is added per pair, in list order. AddActivityGroup walks the same list, so
            // changing ValidPairs changes both categories.
            foreach (var pair in Bpmn2Event.ValidPairs)
            {
                AddBpmnEvent2Item(pair.Item1, pair.Item2);
            }
        }

        protected void AddDataDocumentationGroup()
        {
            // Values 0 through 5 are cast to Bpmn2DataType, so this bound must match the enum's
            // members. A cast of an int outside the defined members still compiles and yields an
            // undefined enum value.
            for (int i = 0; i < 6; i++)
            {
                var dataType = (Bpmn2DataType) i;
                var caption = Localize(Bpmn2Data.GetCaptionType(dataType));
                var element = new Bpmn2Data {Size = new Belrelio.Vector2D(24, 32), Bpmn2DataType = dataType};
                AddItem(caption, element);
            }
            var dsCaption = Localize("DataStore", "Data Store");
            var dsElement = new Bpmn2DataStore {Size = new Vector2D(32, 24)};
            AddItem(dsCaption, dsElement);
            var msgCaption = Localize("Message");
            var msgElement = new Envelope {Size = new Vector2D(32, 24)};
            AddItem(msgCaption, msgElement);
            var msgCaption2 = Localize("NonInitialingMessage", "Non-initialing message");
            // This item differs from the previous envelope only in its dark gray fill.
            var msgElement2 = new Envelope {Size = new Vector2D(32, 24), Fill = new SolidFill(System.Windows.Media.Colors.DarkGray)};
            AddItem(msgCaption2, msgElement2);
            // The three associations are all dotted. They differ only in their caps: none, an
            // arrow at the end, and arrows at both ends.
            AddConnection(Localize("UndirectAssociation", "Undirect association"), LineCap.Empty, LineCap.Empty, LinePattern.Dot);
            AddConnection(Localize("DirectAssociation", "Direct association"), LineCap.Empty, LineCap.Arrow3, LinePattern.Dot);
            AddConnection(Localize("BidirectAssociation", "Bidirect association"), LineCap.Arrow3, LineCap.Arrow3, LinePattern.Dot);
            string groupCaption = Localize("Group");
            // "Group" is a BpmnActivity, not a Bpmn2 type, drawn with a transparent fill and a
            // dash-dot outline.
            var groupElement = new BpmnActivity {BpmnActivityType = BpmnActivityType.Normal, Fill = new SolidFill(System.Windows.Media.Colors.Transparent), StrokePattern = LinePattern.DashDot};
            AddItem(groupCaption, groupElement);
            string textCaption = Localize("TextAnnotation", "Text annotation");
            // The annotation is a 48x10 callout. Its callout point (65,-8) lies to the right of
            // the 48-unit width and above the top edge.
            var textElement = new BracketText {StrokePattern = LinePattern.Dash, IsCallout = true, Size = new Belrelio.Vector2D(48, 10), AbsoluteBracketWidth = 20, ActualCalloutPoint = new Belrelio.Vector2D(65, -8)};
            AddItem(textCaption, textElement);
        }

        protected void AddGatewayGroup()
        {
            // Values 0 through 7 produce eight gateways, each 32x32, with captions such as "<type
            // caption> Gateway".
            for (int i = 0; i < 8; i++)
            {
                var caption = Localize(Bpmn2Gateway.GetTypeCaption((Bpmn2GatewayType) i)) + " " + Localize("Gateway");
                var element = new Bpmn2Gateway {Bpmn2GatewayType = (Bpmn2GatewayType) i, Size = new Belrelio.Vector2D(32, 32)};
                AddItem(caption, element);
            }
        }

        protected void AddActivityGroup(Bpmn2ActivityKind activityKind)
        {
            // The three flow connectors are added before any shapes in the category. All are solid
            // and end in Arrow4; their start caps are none, a white diamond and a strikethrough.
            AddConnection(Localize("ActivitySequenceFlow", "Activity sequence flow"), LineCap.Empty, LineCap.Arrow4, LinePattern.Solid);
            AddConnection(Localize("ActivityConditionalFlow", "Activity conditional flow"), LineCap.WhiteDiamond, LineCap.Arrow4, LinePattern.Solid);
            AddConnection(Localize("ActivityDefaultFlow", "Activity default flow"), LineCap.Strikethrough, LineCap.Arrow4, LinePattern.Solid);
            // Marker values 0 through 6 give seven activities. Neither this loop nor the next sets
            // ShowEvent.
            for (int i = 0; i < 7; i++)
            {
                AddItem(Localize(Bpmn2Activity.GetKindCaption(activityKind)) + " " + Localize(Bpmn2Activity.GetMarkerCaption((Bpmn2ActivityMarker) i)),
                        new Bpmn2Activity {Bpmn2ActivityMarker = (Bpmn2ActivityMarker) i, Bpmn2ActivityKind = activityKind});
            }
            // Task types start at 1, so value 0 is left out and seven items are added. Each
            // category therefore holds 3 + 7 + 7 items plus one per valid event pair.
            for (int i = 1; i <= 7; i++)
            {
                AddItem(Localize(Bpmn2Activity.GetKindCaption(activityKind)) + " " + Localize(Bpmn2Activity.GetTaskTypeCaption((Bpmn2TaskType) i)),
                        new Bpmn2Activity {Bpmn2TaskType = (Bpmn2TaskType) i, Bpmn2ActivityKind = activityKind});
            }
            foreach (var pair in Bpmn2Event.ValidPairs)
            {
                AddBpmn2ActivityItem(pair.Item1, pair.Item2, activityKind);
            }
        }

        protected void AddSwimlaneGroup()
        {
            string hzCaption = Localize("SwimlaneHorizontal", "Swimlane horizontal");
            // The horizontal and vertical swimlanes swap their 32x24 and 24x32 sizes. Both use the
            // same header size of 12.
            var hzElement = new Swimlane {Size = new Belrelio.Vector2D(32, 24), Orientation = SwimlaneOrientation.Horizontal, HeaderSize = 12};
            AddItem(hzCaption, hzElement);
            string vzCaption = Localize("SwimlaneVertical", "Swimlane vertical");
            var vzElement = new Swimlane {Size = new Belrelio.Vector2D(24, 32), Orientation = SwimlaneOrientation.Vertical, HeaderSize = 12};
            AddItem(vzCaption, vzElement);
            string hzhCaption = Localize("HeaderHorizontal", "Header horizontal");
            // The horizontal header is the narrow 12x32 strip, and the vertical header is the flat
            // 32x12 strip.
            var hzhElement = new SwimlaneHeader {Size = new Belrelio.Vector2D(12, 32), Orientation = SwimlaneOrientation.Horizontal};
            AddItem(hzhCaption, hzhElement);
            string vzhCaption = Localize("HeaderVertical", "Header vertical");
            var vzhElement = new SwimlaneHeader {Size = new Belrelio.Vector2D(32, 12), Orientation = SwimlaneOrientation.Vertical};
            AddItem(vzhCaption, vzhElement);
            string hzsCaption = Localize("SeparatorHorizontal", "Separator horizontal");
            // Each separator crosses the middle of a 32-unit box: at y=16 from x 0 to 32, or at
            // x=16 from y 0 to 32.
            var hzsElement = new SwimlaneSeparator {StartPoint = new Belrelio.Vector2D(0, 16), EndPoint = new Belrelio.Vector2D(32, 16)};
            AddItem(hzsCaption, hzsElement);
            string vzsCaption = Localize("SeparatorVertical", "Separator vertical");
            var vzsElement = new SwimlaneSeparator {StartPoint = new Belrelio.Vector2D(16, 0), EndPoint = new Belrelio.Vector2D(16, 32)};
            AddItem(vzsCaption, vzsElement);
            // The message flow is dotted, with a white circle at the start and a white arrow at
            // the end.
            AddConnection(Localize("MessageFlow", "Message flow"), LineCap.WhiteCircle, LineCap.WhiteArrow2, LinePattern.Dot);
        }

        protected void AddConversationGroup()
        {
            string propertyCaption = Localize("Communication");
            var propertyElement = new Hexagon {Size = new Belrelio.Vector2D(32, 32), RelativeDisplacement = 0.1875};
            AddItem(propertyCaption, propertyElement);
            // The two conversation links are solid and differ only in the forked end cap.
            AddConnection(Localize("ConversationLink", "Conversation link"), LineCap.Empty, LineCap.Empty, LinePattern.Solid);
            AddConnection(Localize("ForkedConversationLink", "Forked conversation link"), LineCap.Empty, LineCap.Forked, LinePattern.Solid);
        }

        protected void AddChoreographyGroup()
        {
            // The flag pairs are never both true. Three markers, three flag pairs and four
            // participant counts give 36 items, all with the same "Choreography" caption. Each
            // count, including -1, is passed to BuildChoreography as is.
            var booleansPair = new List<System.Tuple<bool, bool>> {new System.Tuple<bool, bool>(false, false), new System.Tuple<bool, bool>(true, false), new System.Tuple<bool, bool>(false, true)};
            var participantCounts = new List<int> {2, 3, 4, -1};
            var markers = new List<Bpmn2ActivityMarker> {Bpmn2ActivityMarker.Empty, Bpmn2ActivityMarker.Loop, Bpmn2ActivityMarker.SubProcess};
            foreach (var markerType in markers)
            {
                foreach (var boolsPair in booleansPair)
                {
                    foreach (var participantCount in participantCounts)
                    {
                        AddItem(Localize("Choreography"), Bpmn2Choreography.BuildChoreography(markerType, "Normal", participantCount, boolsPair.Item1, boolsPair.Item2));
                    }
                }
            }
        }

        /// <summary>
        /// These are per-instance fields read by every AddConnection call. A subclass that changes
        /// them before CreateElements runs moves every connector it adds.
        /// </summary>
        protected Vector2D connectionStart = new Vector2D(0, 0);
        protected Vector2D connectionEnd = new Vector2D(48, 0);
    }

    public class Bpmn2ToolboxBuilderEvents : Bpmn2ToolboxBuilderBase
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
            get { return base.Priority + 10; }
        }

        protected override void CreateElements()
        {
            AddEventGroup();
        }
    }

    public class Bpmn2ToolboxBuilderGateway : Bpmn2ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Gateways");
        }

        protected override string GetCategoryName()
        {
            return "Gateways";
        }

        public override int Priority
        {
            get { return base.Priority + 20; }
        }

        protected override void CreateElements()
        {
            AddGatewayGroup();
        }
    }

    /// <summary>
    /// The task, transaction, event sub-process and call builders all call AddActivityGroup. Their
    /// categories therefore have the same flows and item layout and differ only in the activity
    /// kind passed.
    /// </summary>
    public class Bpmn2ToolboxBuilderActivitiesTask : Bpmn2ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("TasksActivities", "Tasks (Activities)");
        }

        protected override string GetCategoryName()
        {
            return "TaskActivities";
        }

        public override int Priority
        {
            get { return base.Priority + 30; }
        }

        protected override void CreateElements()
        {
            AddActivityGroup(Bpmn2ActivityKind.Task);
        }
    }

    public class Bpmn2ToolboxBuilderChoreography : Bpmn2ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Choreography");
        }

        protected override string GetCategoryName()
        {
            return "Choreography";
        }

        public override int Priority
        {
            get { return base.Priority + 40; }
        }

        protected override void CreateElements()
        {
            AddChoreographyGroup();
        }
    }

    public class Bpmn2ToolboxBuilderData : Bpmn2ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("DataDocumentation", "Data&Documentation");
        }

        protected override string GetCategoryName()
        {
            return "DataDocumentation";
        }

        public override int Priority
        {
            get { return base.Priority + 50; }
        }

        protected override void CreateElements()
        {
            AddDataDocumentationGroup();
        }
    }

    public class Bpmn2ToolboxBuilderSwimlanes : Bpmn2ToolboxBuilderBase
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
            get { return base.Priority + 60; }
        }

        protected override void CreateElements()
        {
            AddSwimlaneGroup();
        }
    }

    public class Bpmn2ToolboxBuilderConversation : Bpmn2ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Conversation");
        }

        protected override string GetCategoryName()
        {
            return "Conversation";
        }

        public override int Priority
        {
            get { return base.Priority + 70; }
        }

        protected override void CreateElements()
        {
            AddConversationGroup();
        }
    }

    /// <summary>
    /// The offset jumps to 100 here, so this category sorts after Conversation (70).
    /// </summary>
    public class Bpmn2ToolboxBuilderActivitiesTransaction : Bpmn2ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("Transactions");
        }

        protected override string GetCategoryName()
        {
            return "Transactions";
        }

        public override int Priority
        {
            get { return base.Priority + 100; }
        }

        protected override void CreateElements()
        {
            AddActivityGroup(Bpmn2ActivityKind.Transaction);
        }
    }

    public class Bpmn2ToolboxBuilderActivitiesEvent : Bpmn2ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("EventsSubProcess", "Events sub-process");
        }

        protected override string GetCategoryName()
        {
            return "EventsSubProcess";
        }

        public override int Priority
        {
            get { return base.Priority + 110; }
        }

        protected override void CreateElements()
        {
            AddActivityGroup(Bpmn2ActivityKind.EventSubProcess);
        }
    }

    public class Bpmn2ToolboxBuilderActivitiesCall : Bpmn2ToolboxBuilderBase
    {
        protected override string GetCategoryCaption()
        {
            return Localize("CallActivities", "Call activities");
        }

        protected override string GetCategoryName()
        {
            return "CallActivities";
        }

        public override int Priority
        {
            get { return base.Priority + 120; }
        }

        protected override void CreateElements()
        {
            AddActivityGroup(Bpmn2ActivityKind.Call);
        }
    }
}
