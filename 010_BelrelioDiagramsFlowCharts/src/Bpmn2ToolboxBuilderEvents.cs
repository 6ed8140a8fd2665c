/*
 * Defines the concrete BPMN 2.0 toolbox categories, one subclass per category. Each class
 * overrides the category caption and name, offsets the base Priority of 12000, and calls one group
 * helper of Bpmn2ToolboxBuilderBase in CreateElements. The four activity categories all use
 * AddActivityGroup and differ only in the Bpmn2ActivityKind they pass. Offsets run from 10 to 70
 * in steps of 10, then 100, 110 and 120, so no two of these categories share a value.
 */
using Belrelio.Diagrams.Design;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides a toolbox builder for a BPMN 2 diagram editor.
    /// </summary>
    public class Bpmn2ToolboxBuilderEvents : Bpmn2ToolboxBuilderBase
    {
        /// <summary>
        /// The caption is localized, while GetCategoryName returns the fixed, unlocalized
        /// identifier.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("Events");
        }

        protected override string GetCategoryName()
        {
            return "Events";
        }

        /// <summary>
        /// 12000 + 10 = 12010, the lowest value among these categories.
        /// </summary>
        public override int Priority
        {
            get
            {
                return base.Priority + 10;
            }
        }

        /// <summary>
        /// Adds only the event items generated from Bpmn2Event.ValidPairs.
        /// </summary>
        protected override void CreateElements()
        {
            AddEventGroup();
        }
    }
    /// <summary>
    /// Provides a toolbox builder for a BPMN 2 diagram editor.
    /// </summary>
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

        /// <summary>
        /// 12000 + 20 = 12020.
        /// </summary>
        public override int Priority
        {
            get
            {
                return base.Priority + 20;
            }
        }

        /// <summary>
        /// Adds the eight gateway types produced by the base loop.
        /// </summary>
        protected override void CreateElements()
        {
            AddGatewayGroup();
        }
    }

    /// <summary>
    /// Provides a toolbox builder for a BPMN 2 diagram editor.
    /// </summary>
    public class Bpmn2ToolboxBuilderActivitiesTask : Bpmn2ToolboxBuilderBase
    {
        /// <summary>
        /// The localization key "TasksActivities" differs from the category name "TaskActivities"
        /// returned below. Changing one does not change the other.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("TasksActivities", "Tasks (Activities)");
        }

        protected override string GetCategoryName()
        {
            return "TaskActivities";
        }

        /// <summary>
        /// 12000 + 30 = 12030.
        /// </summary>
        public override int Priority
        {
            get
            {
                return base.Priority + 30;
            }
        }

        /// <summary>
        /// Adds connectors, marker variants, task types and event-attached activities, all of Task
        /// kind.
        /// </summary>
        protected override void CreateElements()
        {
            AddActivityGroup(Bpmn2ActivityKind.Task);
        }
    }

    /// <summary>
    /// Provides a toolbox builder for a BPMN 2 diagram editor.
    /// </summary>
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
        /// 12000 + 40 = 12040.
        /// </summary>
        public override int Priority
        {
            get
            {
                return base.Priority + 40;
            }
        }

        /// <summary>
        /// Adds the 36 choreography variants, built from marker, participant and loop-count
        /// combinations.
        /// </summary>
        protected override void CreateElements()
        {
            AddChoreographyGroup();
        }
    }

    /// <summary>
    /// Provides a toolbox builder for a BPMN 2 diagram editor.
    /// </summary>
    public class Bpmn2ToolboxBuilderData : Bpmn2ToolboxBuilderBase
    {
        /// <summary>
        /// The display key differs from the category name only in its displayed text, which
        /// includes an ampersand.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("DataDocumentation", "Data&Documentation");
        }

        protected override string GetCategoryName()
        {
            return "DataDocumentation";
        }

        /// <summary>
        /// 12000 + 50 = 12050.
        /// </summary>
        public override int Priority
        {
            get
            {
                return base.Priority + 50;
            }
        }

        protected override void CreateElements()
        {
            AddDataDocumentationGroup();
        }
    }

    /// <summary>
    /// Provides a toolbox builder for a BPMN 2 diagram editor.
    /// </summary>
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

        /// <summary>
        /// 12000 + 60 = 12060.
        /// </summary>
        public override int Priority
        {
            get
            {
                return base.Priority + 60;
            }
        }

        /// <summary>
        /// Adds lanes, headers and separators in both orientations, then a message-flow connector.
        /// </summary>
        protected override void CreateElements()
        {
            AddSwimlaneGroup();
        }
    }

    /// <summary>
    /// Provides a toolbox builder for a BPMN 2 diagram editor.
    /// </summary>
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
        /// 12000 + 70 = 12070. The next category jumps to an offset of 100.
        /// </summary>
        public override int Priority
        {
            get
            {
                return base.Priority + 70;
            }
        }

        /// <summary>
        /// Adds a hexagon communication shape and two conversation links.
        /// </summary>
        protected override void CreateElements()
        {
            AddConversationGroup();
        }
    }

    /// <summary>
    /// Provides a toolbox builder for a BPMN 2 diagram editor.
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

        /// <summary>
        /// 12000 + 100 = 12100.
        /// </summary>
        public override int Priority
        {
            get
            {
                return base.Priority + 100;
            }
        }

        /// <summary>
        /// Same item layout as the task category, but with Transaction as the kind in every
        /// activity title and element.
        /// </summary>
        protected override void CreateElements()
        {
            AddActivityGroup(Bpmn2ActivityKind.Transaction);
        }
    }

    /// <summary>
    /// Provides a toolbox builder for a BPMN 2 diagram editor.
    /// </summary>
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

        /// <summary>
        /// 12000 + 110 = 12110.
        /// </summary>
        public override int Priority
        {
            get
            {
                return base.Priority + 110;
            }
        }

        /// <summary>
        /// Same item layout as the task category, with the EventsSubProcess kind.
        /// </summary>
        protected override void CreateElements()
        {
            AddActivityGroup(Bpmn2ActivityKind.EventsSubProcess);
        }
    }

    /// <summary>
    /// Provides a toolbox builder for a BPMN 2 diagram editor.
    /// </summary>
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

        /// <summary>
        /// 12000 + 120 = 12120, the highest value among these categories.
        /// </summary>
        public override int Priority
        {
            get
            {
                return base.Priority + 120;
            }
        }

        /// <summary>
        /// Same item layout as the task category, with the CallActivity kind.
        /// </summary>
        protected override void CreateElements()
        {
            AddActivityGroup(Bpmn2ActivityKind.CallActivity);
        }
    }
}
