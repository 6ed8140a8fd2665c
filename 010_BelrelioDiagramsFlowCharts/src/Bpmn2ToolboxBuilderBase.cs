/*
 * Fills a BPMN 2.0 toolbox group with prototype diagram elements. Each element is configured here
 * and handed to AddItem under a title built from localized caption keys joined with spaces.
 * Subclasses pick one category and call one of the Add...Group helpers. Those helpers use
 * AddBpmnEvent2Item, AddBpmn2ActivityItem and AddConnection for the shapes they repeat. The
 * connectionStart and connectionEnd fields are used by every connection item, so changing them
 * alters all connector prototypes.
 */
using System;
using System.Collections.Generic;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Diagrams.Design;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides a base class for a toolbox builder for the BPMN 2 diagram editors.
    /// </summary>
    public abstract class Bpmn2ToolboxBuilderBase : ToolboxBuilderBase
    {
        /// <summary>
        /// The caption is localized under "Bpmn20", the same key that GetGroupName returns
        /// unlocalized as the group name.
        /// </summary>
        protected override string GetGroupCaption()
        {
            return LocalizeGroup("Bpmn20", "Bmpn 2.0");
        }

        protected override string GetGroupName()
        {
            return "Bpmn20";
        }

        /// <summary>
        /// Base value that every category subclass adds an offset to; for example, the Events
        /// builder reports 12000 + 10 = 12010.
        /// </summary>
        public override int Priority
        {
            get
            {
                return 12000;
            }
        }

        /// <summary>
        /// Endpoints assigned to every connection created by AddConnection: a 48-unit horizontal
        /// segment that starts at the origin.
        /// </summary>
        protected Vector2D connectionStart = new Vector2D(0, 0);
        protected Vector2D connectionEnd = new Vector2D(48, 0);

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Bpmn";
        }

        /// <summary>
        /// AddConnection sets StyleName "Connection" on each connector explicitly, while the shape
        /// items built here are not given a style name.
        /// </summary>
        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        /// <summary>
        /// Builds one 32x32 event prototype titled "&lt;image caption&gt; &lt;circle caption&gt;
        /// Event", with each part localized separately and joined by single spaces.
        /// </summary>
        protected void AddBpmnEvent2Item(Bpmn2EventCircleType circleType, Bpmn2EventImageType imageType)
        {
            Bpmn2Event element = new Bpmn2Event();

            element.Bpmn2EventCircleType = circleType;
            element.Bpmn2EventImageType = imageType;
            element.Size = new Vector2D(32, 32);

            AddItem(Localize(Bpmn2Event.GetEventCaption(imageType)) + " " +
                Localize(Bpmn2Event.GetCircleCaption(circleType)) + " "
                + Localize("Event"), element);
        }

        /// <summary>
        /// Activity prototype with ShowEvent turned on. No Size is set here, unlike event items.
        /// The title order is kind, then image caption, then circle caption.
        /// </summary>
        protected void AddBpmn2ActivityItem(Bpmn2EventCircleType circleType, Bpmn2EventImageType imageType, Bpmn2ActivityKind activityKind)
        {
            Bpmn2Activity element = new Bpmn2Activity();

            element.ShowEvent = true;
            element.Bpmn2ActivityKind = activityKind;
            element.Bpmn2EventCircleType = circleType;
            element.Bpmn2EventImageType = imageType;

            string activityKindCaption = Bpmn2Activity.GetKindCaption(activityKind);
            AddItem(Localize(activityKindCaption) + " " + Localize(Bpmn2Event.GetEventCaption(imageType)) + " " +
                Localize(Bpmn2Event.GetCircleCaption(circleType)), element);
        }

        /// <summary>
        /// The name is used as the title without localizing it, so callers pass text they have
        /// already localized. The start cap, end cap and pattern come from the caller, and the
        /// route is always spline.
        /// </summary>
        protected void AddConnection(string name, LineCap startCap, LineCap endCap, LinePattern linePattern)
        {
            string itemTitle = name;
            Connection connection = new Connection { StartCap = startCap, EndCap = endCap, StrokePattern = linePattern };

            connection.StartPoint = connectionStart;
            connection.EndPoint = connectionEnd;
            connection.RouteType = Drawing.Connections.ConnectionRouteType.Spline;
            connection.StyleName = "Connection";
            AddItem(itemTitle, connection);
        }

        /// <summary>
        /// Adds one event item per pair in Bpmn2Event.ValidPairs, in list order. That list alone
        /// decides which event combinations the toolbox offers.
        /// </summary>
        protected void AddEventGroup()
        {
            foreach (Tuple<Bpmn2EventCircleType, Bpmn2EventImageType> i in Bpmn2Event.ValidPairs)
            {
                AddBpmnEvent2Item(i.Item1, i.Item2);
            }
        }

        protected void AddDataDocumentationGroup()
        {
            // Casts the values 0 through 5 to Bpmn2DataType, giving six 24x32 data items. A data
            // type with a value above 5 would not appear unless this bound is raised.
            for (int i = 0; i < 6; i++)
            {
                var type = (Bpmn2DataType)i;

                string itemTitle = Localize(Bpmn2Data.GetCaptionType(type));
                Bpmn2Data element = new Bpmn2Data();

                element.Size = new Vector2D(24, 32);
                element.Bpmn2DataType = type;
                AddItem(itemTitle, element);
            }

            // After the data items, the group adds in order: a data store, two envelopes (the
            // second filled dark gray), three dotted associations, a transparent dash-dot group
            // shape and a callout text annotation.
            string itemTitleBpmn2DataStore = Localize("DataStore", "Data Store");
            Bpmn2DataStore bpmn2DataStoreElement = new Bpmn2DataStore();

            bpmn2DataStoreElement.Size = new Vector2D(32, 24);
            AddItem(itemTitleBpmn2DataStore, bpmn2DataStoreElement);

            string itemTitleMessage = Localize("Message");
            Envelope messageElement = new Envelope();

            messageElement.Size = new Vector2D(32, 24);
            AddItem(itemTitleMessage, messageElement);

            string itemTitleNonInitialingMessage = Localize("NonInitialingMessage", "Non-initialing message");
            Envelope nonInitialingMessageElement = new Envelope();

            nonInitialingMessageElement.Size = new Vector2D(32, 24);
            nonInitialingMessageElement.Fill = new SolidFill(Color.DarkGray);
            AddItem(itemTitleNonInitialingMessage, nonInitialingMessageElement);

            // The three associations differ only in their caps: none/none, none/Arrow3 and
            // Arrow3/Arrow3.
            AddConnection(Localize("UndirectAssociation", "Undirect association"), LineCap.Empty, LineCap.Empty, LinePattern.Dot);
            AddConnection(Localize("DirectAssociation", "Direct association"), LineCap.Empty, LineCap.Arrow3, LinePattern.Dot);
            AddConnection(Localize("BidirectAssociation", "Bidirect association"), LineCap.Arrow3, LineCap.Arrow3, LinePattern.Dot);

            string itemGroup = Localize("Group");
            BpmnActivity groupElement = new BpmnActivity { BpmnActivityType = BpmnActivityType.ArcBreep };

            groupElement.Fill = new SolidFill(Color.Transparent);
            groupElement.StrokePattern = LinePattern.DashDot;
            AddItem(itemGroup, groupElement);

            string itemGroupText = Localize("TextAnnotation", "Text annotation");
            BracketText groupTextElement = new BracketText();

            groupTextElement.StrokePattern = LinePattern.Dash;
            groupTextElement.IsCallout = true;
            // The annotation is 48x10 with a 20-unit bracket. Its callout point (65, -8) lies
            // beyond the box's 48-unit width, at a negative y.
            groupTextElement.Size = new Vector2D(48, 10);
            groupTextElement.AbsoluteBracketWidth = 20;
            groupTextElement.ActualCalloutPoint = new Vector2D(65, -8);
            AddItem(itemGroupText, groupTextElement);
        }

        protected void AddGatewayGroup()
        {
            // Casts 0 through 7 to Bpmn2GatewayType, giving eight 32x32 gateways, each titled
            // "<type caption> Gateway".
            for (int i = 0; i < 8; i++)
            {
                string itemTitle = Localize(Bpmn2Gateway.GetTypeCaption((Bpmn2GatewayType)i)) + " " + Localize("Gateway");
                Bpmn2Gateway element = new Bpmn2Gateway { Bpmn2GatewayType = (Bpmn2GatewayType)i };
                element.Size = new Vector2D(32, 32);
                AddItem(itemTitle, element);
            }
        }

        /// <summary>
        /// Called by the Task, Transaction, EventsSubProcess and CallActivity categories. It adds,
        /// in order, three solid sequence-flow connectors, the marker variants, the task-type
        /// variants and one event-attached activity per valid event pair, all of the given kind.
        /// </summary>
        protected void AddActivityGroup(Bpmn2ActivityKind activityKind)
        {
            AddConnection(Localize("ActivitySequenceFlow", "Activity sequence flow"), LineCap.Empty, LineCap.Arrow4, LinePattern.Solid);
            AddConnection(Localize("ActivityConditionalFlow", "Activity conditional flow"), LineCap.WhiteDiamond, LineCap.Arrow4, LinePattern.Solid);
            AddConnection(Localize("ActivityDefaultFlow", "Activity default flow"), LineCap.Strikethrough, LineCap.Arrow4, LinePattern.Solid);

            // Marker values 0 through 6 produce seven items. Each is titled "<kind caption>
            // <marker caption>".
            for (int i = 0; i < 7; i++)
            {
                AddItem(Localize(Bpmn2Activity.GetKindCaption(activityKind)) + " " +
                    Localize(Bpmn2Activity.GetMarkerCaption((Bpmn2ActivityMarker)i)),
                    new Bpmn2Activity { Bpmn2ActivityMarker = (Bpmn2ActivityMarker)i, Bpmn2ActivityKind = activityKind });
            }

            // Task types start at 1, so value 0 is not offered; values 1 through 7 produce seven
            // items.
            for (int i = 1; i <= 7; i++)
            {
                AddItem(Localize(Bpmn2Activity.GetKindCaption(activityKind)) + " " +
                    Localize(Bpmn2Activity.GetTaskTypeCaption((Bpmn2TaskType)i)), 
                    new Bpmn2Activity { Bpmn2TaskType = (Bpmn2TaskType)i, Bpmn2ActivityKind = activityKind });
            }

            // AddBpmn2ActivityItem also sets ShowEvent, which sets these items apart from the
            // marker and task-type items above.
            foreach (Tuple<Bpmn2EventCircleType, Bpmn2EventImageType> i in Bpmn2Event.ValidPairs)
            {
                AddBpmn2ActivityItem(i.Item1, i.Item2, activityKind);
            }
        }

        protected void AddSwimlaneGroup()
        {
            string itemTitleSwimlaneHorizontal = Localize("SwimlaneHorizontal", "Swimlane horizontal");
            Swimlane swimlaneHorizontal = new Swimlane();

            // The horizontal lane is wider than it is tall (32x24), and the vertical lane is the
            // reverse. Both use a 12-unit header.
            swimlaneHorizontal.Size = new Vector2D(32, 24);
            swimlaneHorizontal.Orientation = SwimlaneOrientation.Horizontal;
            swimlaneHorizontal.HeaderSize = 12;
            AddItem(itemTitleSwimlaneHorizontal, swimlaneHorizontal);

            string itemTitleSwimlaneVertical = Localize("SwimlaneVertical", "Swimlane vertical");
            Swimlane swimlaneVertical = new Swimlane();

            swimlaneVertical.Size = new Vector2D(24, 32);
            swimlaneVertical.Orientation = SwimlaneOrientation.Vertical;
            swimlaneVertical.HeaderSize = 12;
            AddItem(itemTitleSwimlaneVertical, swimlaneVertical);

            // The header prototypes are 12x32 and 32x12. SwimlaneHeaderInitializer multiplies the
            // size by 10 when a header is dropped.
            string itemTitleHeaderHorizontal = Localize("HeaderHorizontal", "Header horizontal");
            SwimlaneHeader headerHorizontal = new SwimlaneHeader();

            headerHorizontal.Size = new Vector2D(12, 32);
            headerHorizontal.Orientation = SwimlaneOrientation.Horizontal;
            AddItem(itemTitleHeaderHorizontal, headerHorizontal);
            
            string itemTitleHeaderVertical = Localize("HeaderVertical", "Header vertical");
            SwimlaneHeader headerVertical = new SwimlaneHeader();

            headerVertical.Size = new Vector2D(32, 12);
            headerVertical.Orientation = SwimlaneOrientation.Vertical;
            AddItem(itemTitleHeaderVertical, headerVertical);
             
            // Each separator is a 32-unit line through the middle of a 32-unit box.
            // SwimlaneSeparatorInitializer stretches it fivefold around the drop point.
            string itemTitleSeparatorHorizontal = Localize("SeparatorHorizontal", "Separator horizontal");
            SwimlaneSeparator separatorHorizontal = new SwimlaneSeparator();

            separatorHorizontal.StartPoint = new Vector2D(0, 16);
            separatorHorizontal.EndPoint = new Vector2D(32, 16); 
            AddItem(itemTitleSeparatorHorizontal, separatorHorizontal);
            
            string itemTitleSeparatorVertical = Localize("SeparatorVertical", "Separator vertical");
            SwimlaneSeparator separatorVertical = new SwimlaneSeparator();

            separatorVertical.StartPoint = new Vector2D(16, 0);
            separatorVertical.EndPoint = new Vector2D(16, 32);
            AddItem(itemTitleSeparatorVertical, separatorVertical);

            AddConnection(Localize("MessageFlow", "Message flow"), LineCap.WhiteCircle, LineCap.WhiteArrow2, LinePattern.Dot);
        }

        protected void AddConversationGroup()
        {
            string itemTitleCommnunication = Localize("Communication");
            Hexagon communicationElement = new Hexagon();

            communicationElement.Size = new Vector2D(32, 32);
            // 6f / 32f = 0.1875, which is 6 units on the 32-unit prototype. Float division keeps
            // the value from truncating to 0.
            communicationElement.RelativeDisplacement = 6f / 32f;
            AddItem(itemTitleCommnunication, communicationElement);

            AddConnection(Localize("ConversationLink", "Conversation link"), LineCap.Empty, LineCap.Empty, LinePattern.Solid);
            AddConnection(Localize("ForkedConversationLink", "Forked conversation link"), LineCap.Empty, LineCap.Forked, LinePattern.Solid);
        }

        protected void AddChoreographyGroup()
        {
            // Each tuple supplies the last two BuildChoreography arguments. Three markers × three
            // variants × four loop counts give 36 items, all titled "Choreography".
            List<Tuple<bool, bool>> participantVariants = new List<Tuple<bool, bool>> {
                new Tuple<bool,bool>(false, false),
                new Tuple<bool,bool>(true, false),
                new Tuple<bool, bool>(false, true)};

            List<int> loopCounts = new List<int> { 2, 3, 4, -1 };

            foreach (Bpmn2ActivityMarker t in 
                        new List<Bpmn2ActivityMarker> { Bpmn2ActivityMarker.Empty, 
                            Bpmn2ActivityMarker.Cycle, Bpmn2ActivityMarker.Parallel })
            foreach (Tuple<bool, bool> i in participantVariants)
            foreach (int j in loopCounts)
            {
                AddItem(Localize("Choreography"),
                    Bpmn2Choreography.BuildChoreography(t, "Normal", j, i.Item1, i.Item2));
            }
        }
    }
}
