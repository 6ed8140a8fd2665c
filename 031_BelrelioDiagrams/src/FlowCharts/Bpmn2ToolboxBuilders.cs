/*
 * Fills the BPMN 2.0 toolbox with sample diagram elements, with one builder per palette category.
 * The abstract base supplies the pieces every category shares: the "Bpmn20" group, the
 * localization section, the "Node" default style, and helpers that configure a shape prototype,
 * compose its caption and pass both to AddItem. Each subclass only names its category, adds an
 * offset to the base priority of 12000 and calls one group helper from CreateElements. Captions
 * are built from separately localized parts joined by single spaces. Every connection sample reads
 * the two shared endpoint fields declared on the base.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    public abstract class Bpmn2ToolboxBuilderBase : ToolboxBuilderBase
    {
        protected override string GetGroupCaption()
        {
            // The group key "Bpmn20" is passed together with a second, readable string, and
            // GetGroupName returns the same key.
            return LocalizeGroup("Bpmn20", "Bmpn 2.0");
        }
        protected override string GetGroupName()
        {
            return "Bpmn20";
        }

        /// <summary>
        /// Subclasses add an offset to this value, so the BPMN 2.0 category priorities run from
        /// 12010 (Events) to 12120 (Call activities).
        /// </summary>
        public override int Priority => 12000;

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Bpmn";
        }

        /// <summary>
        /// Shapes use the "Node" style unless a prototype sets its own, as AddConnection does with
        /// "Connection".
        /// </summary>
        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        /// <summary>
        /// Endpoints read by every AddConnection call, giving each connection sample a horizontal
        /// span 48 units long that starts at the origin. Assigning a new value here affects only
        /// connections added afterwards.
        /// </summary>
        protected Vector2D connectionStart = new Vector2D(0, 0);
        protected Vector2D connectionEnd = new Vector2D(48, 0);

        /// <summary>
        /// Builds a 32×32 event for one circle/image combination. The caption order is image
        /// caption, then circle caption, then "Event", for example "&lt;image&gt; &lt;circle&gt;
        /// Event".
        /// </summary>
        protected void AddBpmnEvent2Item(Bpmn2EventCircleType circleType, Bpmn2EventImageType imageType)
        {
            Bpmn2Event bpmnEvent = new Bpmn2Event();
            bpmnEvent.Bpmn2EventCircleType = circleType;
            bpmnEvent.Bpmn2EventImageType = imageType;
            bpmnEvent.Size = new Vector2D(32, 32);
            string caption = Localize(Bpmn2Event.GetEventCaption(imageType)) + " " + Localize(Bpmn2Event.GetCircleCaption(circleType)) + " " + Localize("Event");
            AddItem(caption, bpmnEvent);
        }

        /// <summary>
        /// ShowEvent is switched on and the circle/image pair is copied onto the activity. No size
        /// is set, so the Bpmn2Activity default size applies. Unlike the event caption, this one
        /// starts with the kind caption and has no trailing "Event".
        /// </summary>
        protected void AddBpmn2ActivityItem(Bpmn2EventCircleType circleType, Bpmn2EventImageType imageType, Bpmn2ActivityKind activityKind)
        {
            Bpmn2Activity bpmnActivity = new Bpmn2Activity();
            bpmnActivity.ShowEvent = true;
            bpmnActivity.Bpmn2ActivityKind = activityKind;
            bpmnActivity.Bpmn2EventCircleType = circleType;
            bpmnActivity.Bpmn2EventImageType = imageType;
            string baseString = Bpmn2Activity.GetKindCaption(activityKind);
            string caption = Localize(baseString) + " " + Localize(Bpmn2Event.GetEventCaption(imageType)) + " " + Localize(Bpmn2Event.GetCircleCaption(circleType));
            AddItem(caption, bpmnActivity);
        }

        /// <summary>
        /// Every connection sample uses curved routing and the "Connection" style. Only the two
        /// caps and the stroke pattern vary from call to call.
        /// </summary>
        protected void AddConnection(string name, LineCap startCap, LineCap endCap, LinePattern linePattern)
        {
            AddItem(name, new Connection { StartCap = startCap, EndCap = endCap, StrokePattern = linePattern, StartPoint = connectionStart, EndPoint = connectionEnd, RouteType = Belrelio.Drawing.Connections.ConnectionRouteType.CurveLine, StyleName = "Connection" });
        }

        /// <summary>
        /// Adds one event item per entry of Bpmn2Event.ValidPairs, in that collection's order. If
        /// the collection is empty, the category gets no items.
        /// </summary>
        protected void AddEventGroup()
        {
            foreach (Tuple<Bpmn2EventCircleType, Bpmn2EventImageType> pair in Bpmn2Event.ValidPairs)
            {
                AddBpmnEvent2Item(pair.Item1, pair.Item2);
            }
        }

        /// <summary>
        /// Items are added in this order: six data objects, data store, message, non-initiating
        /// message, three associations, group, text annotation.
        /// </summary>
        protected void AddDataDocumentationGroup()
        {
            // Casts 0 through 5 to Bpmn2DataType, so those six values must exist in the enum. A
            // data type numbered above 5 is not listed unless the bound is raised.
            for (int i = 0; i < 6; i++)
            {
                Bpmn2DataType type = (Bpmn2DataType)i;
                AddItem(Localize(Bpmn2Data.GetCaptionType(type)), new Bpmn2Data{ Size = new Vector2D(24, 32), Bpmn2DataType = type });
            }
            AddItem(Localize("DataStore", "Data Store"), new Bpmn2DataStore { Size = new Vector2D(32, 24) });
            AddItem(Localize("Message"), new AdvancedShapes.Envelope { Size = new Vector2D(32, 24) });
            // Identical to the message envelope except for the DarkGray solid fill.
            AddItem(Localize("NonInitialingMessage", "Non-initialing message"), new AdvancedShapes.Envelope { Size = new Vector2D(32, 24), Fill = new SolidFill(Color.DarkGray) });
            // All three associations are dotted and differ only in their Arrow3 caps: none, end
            // only, or both ends.
            AddConnection(Localize("UndirectAssociation", "Undirect association"), LineCap.Empty, LineCap.Empty, LinePattern.Dot);
            AddConnection(Localize("DirectAssociation", "Direct association"), LineCap.Empty, LineCap.Arrow3, LinePattern.Dot);
            AddConnection(Localize("BidirectAssociation", "Bidirect association"), LineCap.Arrow3, LineCap.Arrow3, LinePattern.Dot);
            // The Group entry reuses the BPMN 1.2 BpmnActivity of type Task, with a transparent
            // fill and a DashDot outline.
            AddItem(Localize("Group"), new BpmnActivity { BpmnActivityType = BpmnActivityType.Task, Fill = new SolidFill(Color.Transparent), StrokePattern = LinePattern.DashDot });
            // A dashed bracket callout, 48×10, with a bracket 20 wide. Its callout point (65, -8)
            // lies beyond the 48-unit width of the text box.
            AddItem(Localize("TextAnnotation", "Text annotation"), new AdvancedShapes.BracketText { StrokePattern = LinePattern.Dash, IsCallout = true, Size = new Vector2D(48, 10), AbsoluteBracketWidth = 20, ActualCalloutPoint = new Vector2D(65, -8) });
        }

        protected void AddGatewayGroup()
        {
            // Each Bpmn2GatewayType value from 0 to 7 becomes a 32×32 gateway captioned "<type>
            // Gateway". The enum must define all eight values.
            for (int i = 0; i < 8; i++)
            {
                AddItem(Localize(Bpmn2Gateway.GetTypeCaption((Bpmn2GatewayType)i)) + " " + Localize("Gateway"), new Bpmn2Gateway { Bpmn2GatewayType = (Bpmn2GatewayType)i, Size = new Vector2D(32, 32) });
            }
        }

        /// <summary>
        /// Shared by the four activity categories, which differ only in activityKind. Items come in
        /// this order: three flows, seven markers, seven task types, then one event-carrying
        /// activity per valid pair. With N valid pairs a category holds 17 + N items.
        /// </summary>
        protected void AddActivityGroup(Bpmn2ActivityKind activityKind)
        {
            // All three flows are solid with an Arrow4 end. Conditional flow adds a WhiteDiamond
            // start and default flow adds a Strikethrough start.
            AddConnection(Localize("ActivitySequenceFlow", "Activity sequence flow"), LineCap.Empty, LineCap.Arrow4, LinePattern.Solid);
            AddConnection(Localize("ActivityConditionalFlow", "Activity conditional flow"), LineCap.WhiteDiamond, LineCap.Arrow4, LinePattern.Solid);
            AddConnection(Localize("ActivityDefaultFlow", "Activity default flow"), LineCap.Strikethrough, LineCap.Arrow4, LinePattern.Solid);
            // Marker values 0 through 6, each with the default task type.
            for (int i = 0; i < 7; i++)
            {
                AddItem(Localize(Bpmn2Activity.GetKindCaption(activityKind)) + " " + Localize(Bpmn2Activity.GetMarkerCaption((Bpmn2ActivityMarker)i)), new Bpmn2Activity { Bpmn2ActivityMarker = (Bpmn2ActivityMarker)i, Bpmn2ActivityKind = activityKind });
            }
            // Starts at 1, so task type 0 is not added here. Values 1 through 7 each get one item
            // with no marker set.
            for (int j = 1; j <= 7; j++)
            {
                AddItem(Localize(Bpmn2Activity.GetKindCaption(activityKind)) + " " + Localize(Bpmn2Activity.GetTaskTypeCaption((Bpmn2TaskType)j)), new Bpmn2Activity { Bpmn2TaskType = (Bpmn2TaskType)j, Bpmn2ActivityKind = activityKind });
            }
            // Uses the same pairs as the Events category, but each is drawn as an activity
            // carrying the event, and the caption is prefixed with the kind caption.
            foreach (Tuple<Bpmn2EventCircleType, Bpmn2EventImageType> pair in Bpmn2Event.ValidPairs)
            {
                AddBpmn2ActivityItem(pair.Item1, pair.Item2, activityKind);
            }
        }

        /// <summary>
        /// Horizontal and vertical variants swap width and height: swimlane 32×24 against 24×32,
        /// and header 12×32 against 32×12. The separators cross the middle of a 32-unit square at
        /// coordinate 16.
        /// </summary>
        protected void AddSwimlaneGroup()
        {
            AddItem(Localize("SwimlaneHorizontal", "Swimlane horizontal"), new Swimlane { Size = new Vector2D(32, 24), Orientation = SwimlaneOrientation.Horizontal, HeaderSize = 12 });
            AddItem(Localize("SwimlaneVertical", "Swimlane vertical"), new Swimlane { Size = new Vector2D(24, 32), Orientation = SwimlaneOrientation.Vertical, HeaderSize = 12 });
            AddItem(Localize("HeaderHorizontal", "Header horizontal"), new SwimlaneHeader { Size = new Vector2D(12, 32), Orientation = SwimlaneOrientation.Horizontal });
            AddItem(Localize("HeaderVertical", "Header vertical"), new SwimlaneHeader { Size = new Vector2D(32, 12), Orientation = SwimlaneOrientation.Vertical });
            AddItem(Localize("SeparatorHorizontal", "Separator horizontal"), new SwimlaneSeparator { StartPoint = new Vector2D(0, 16), EndPoint = new Vector2D(32, 16) });
            AddItem(Localize("SeparatorVertical", "Separator vertical"), new SwimlaneSeparator { StartPoint = new Vector2D(16, 0), EndPoint = new Vector2D(16, 32) });
            // Message flow is dotted, with a WhiteCircle start and a WhiteArrow2 end.
            AddConnection(Localize("MessageFlow", "Message flow"), LineCap.WhiteCircle, LineCap.WhiteArrow2, LinePattern.Dot);
        }

        protected void AddConversationGroup()
        {
            AddItem(Localize("Communication"), new AdvancedShapes.Hexagon { Size = new Vector2D(32, 32), RelativeDisplacement = 0.1875 });
            // The two conversation links are both solid and differ only in the end cap: none, or
            // Forked.
            AddConnection(Localize("ConversationLink", "Conversation link"), LineCap.Empty, LineCap.Empty, LinePattern.Solid);
            AddConnection(Localize("ForkedConversationLink", "Forked conversation link"), LineCap.Empty, LineCap.Forked, LinePattern.Solid);
        }

        /// <summary>
        /// Produces the full product of 3 markers × 3 participant flag pairs × 4 participant
        /// counts, which is 36 items. All of them share the caption "Choreography".
        /// </summary>
        protected void AddChoreographyGroup()
        {
            // Each pair becomes BuildChoreography's fourth and fifth arguments. Neither flag is
            // set in the first pair, and exactly one is set in each of the others.
            List<Tuple<bool, bool>> participantPairs = new List<Tuple<bool, bool>>
            {
                new Tuple<bool, bool>(false, false),
                new Tuple<bool, bool>(true, false),
                new Tuple<bool, bool>(false, true)
            };
            // The counts, including -1, are passed straight through to BuildChoreography.
            List<int> participantCounts = new List<int> { 2, 3, 4, -1 };
            List<Bpmn2ActivityMarker> markers = new List<Bpmn2ActivityMarker>();
            markers.Add(Bpmn2ActivityMarker.Empty);
            markers.Add(Bpmn2ActivityMarker.SubProcess);
            markers.Add(Bpmn2ActivityMarker.Parallel);
            foreach (Bpmn2ActivityMarker marker in markers)
            {
                foreach (Tuple<bool, bool> participantPair in participantPairs)
                {
                    foreach (int participantCount in participantCounts)
                    {
                        // Every item passes "Normal" as the second argument. Only the marker,
                        // count and flag pair vary.
                        AddItem(Localize("Choreography"), Bpmn2Choreography.BuildChoreography(marker, "Normal", participantCount, participantPair.Item1, participantPair.Item2));
                    }
                }
            }
        }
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

        /// <summary>
        /// Evaluates to 12010, the lowest offset in this group.
        /// </summary>
        public override int Priority => base.Priority + 10;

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

        public override int Priority => base.Priority + 20;

        protected override void CreateElements()
        {
            AddGatewayGroup();
        }
    }

    /// <summary>
    /// This and the next three builders differ only in the Bpmn2ActivityKind they pass to
    /// AddActivityGroup and in their category names and offsets.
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

        public override int Priority => base.Priority + 30;

        protected override void CreateElements()
        {
            AddActivityGroup(Bpmn2ActivityKind.Task);
        }
    }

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

        /// <summary>
        /// Evaluates to 12100. The Transaction, Event sub-process and Call activity offsets (+100
        /// to +120) are numerically above every other BPMN 2.0 category.
        /// </summary>
        public override int Priority => base.Priority + 100;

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

        public override int Priority => base.Priority + 110;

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

        public override int Priority => base.Priority + 120;

        protected override void CreateElements()
        {
            AddActivityGroup(Bpmn2ActivityKind.CallActivity);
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

        /// <summary>
        /// Evaluates to 12040, between Tasks (+30) and Data &amp; Documentation (+50).
        /// </summary>
        public override int Priority => base.Priority + 40;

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

        public override int Priority => base.Priority + 50;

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

        public override int Priority => base.Priority + 60;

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

        /// <summary>
        /// Evaluates to 12070, the highest offset among the categories that do not build
        /// activities.
        /// </summary>
        public override int Priority => base.Priority + 70;

        protected override void CreateElements()
        {
            AddConversationGroup();
        }
    }

}
