using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// The builder for toolbox of flow chart symbols gallery.
    /// </summary>
    public class FlowChartToolboxBuilder : ToolboxBuilderBase
    {
        /// <summary>
        /// Gets the programmed name of the category of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryName()
        {
            return "All Shapes";
        }

        /// <summary>
        /// Gets the programmed caption of the gallery page in the group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetCategoryCaption()
        {
            return Localize("AllShapes", "All Shapes");
        }

        /// <summary>
        /// Gets the programmed caption of the gallery group.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupCaption()
        {
            // Unlike the other builders, this one uses Localize and not LocalizeGroup for the
            // group caption.
            return Localize("FlowCharts", "Flow charts");
        }

        /// <summary>
        /// Gets the programmed group name of the gallery group to place.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetGroupName()
        {
            return "FlowCharts";
        }

        /// <inheritdoc/>
        public override int Priority => 5002;

        /// <summary>
        /// Gets the programmed name of the section for localizing the library elements of this gallery.
        /// </summary>
        /// <returns>As string.</returns>
        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.FlowCharts";
        }

        /// <inheritdoc/>
        protected override string GetDefaultStyleName()
        {
            return "Node";
        }

        /// <summary>
        /// Creates the elements.
        /// </summary>
        protected override void CreateElements()
        {
            // This square size goes only to shapes that should be square; the rest keep their
            // class defaults.
            var size = new Vector2D(32.0, 32.0);
            AddItem(Localize("Process"), new FlowChartProcess());
            AddItem(Localize("PredefinedProcess", "Predefined process"), new FlowChartPredefinedProcess());
            AddItem(Localize("AlternateProcess", "Alternate process"), new FlowChartAlternateProcess());
            AddItem(Localize("Delay"), new FlowChartDelay());
            AddItem(Localize("Preparation"), new FlowChartPreparation());
            AddItem(Localize("ManualOperation", "Manual operation"), new FlowChartManualOperation());
            AddItem(Localize("Terminator"), new FlowChartTerminator());
            AddItem(Localize("Decision"), new FlowChartDecision());
            AddItem(Localize("OnPageReference", "On-page reference"), new FlowChartOnPageReference { Size = size });
            AddItem(Localize("OffPageReference", "Off-page reference"), new FlowChartOffPageReference());
            AddItem(Localize("Merge"), new FlowChartMerge());
            AddItem(Localize("Extract"), new FlowChartExtract());
            AddItem(Localize("Or"), new FlowChartOr { Size = size });
            AddItem(Localize("SummingJunction", "Summing junction"), new FlowChartSummingJunction { Size = size });
            AddItem(Localize("Data"), new FlowChartData());
            AddItem(Localize("Document"), new FlowChartDocument());
            AddItem(Localize("MultiDocument", "Multi document"), new FlowChartMultiDocument());
            AddItem(Localize("Display"), new FlowChartDisplay());
            AddItem(Localize("ManualInput", "Manual input"), new FlowChartManualInput());
            AddItem(Localize("Card"), new FlowChartCard());
            AddItem(Localize("PunchedTape", "Punched tape"), new FlowChartPunchedTape());
            AddItem(Localize("ExternalData", "External data"), new FlowChartExternalData());
            AddItem(Localize("DataBase"), new FlowChartDataBase());
            AddItem(Localize("DirectAccess", "Direct access"), new FlowChartDirectAccess());
            AddItem(Localize("InternalStorage", "Internal storage"), new FlowChartInternalStorage());
            AddItem(Localize("SequentialAccessStorage", "Sequential access storage"), new FlowChartSequentialAccessStorage { Size = size });
            // Collate and sort use a narrower 24 by 32 size.
            AddItem(Localize("Collate"), new FlowChartCollate { Size = new Vector2D(24.0, 32.0) });
            AddItem(Localize("Sort"), new FlowChartSort { Size = new Vector2D(24.0, 32.0) });
            AddItem(Localize("LoopLimit", "Loop limit"), new FlowChartLoopLimit());
            // There are two "Transmission" items with the same caption: this one is a shape and
            // the next is a connection. Both span from (0, 0) to (48, 32).
            AddItem(Localize("Transmission", "Transmission"), new LightningShape
            {
                StartPoint = new Vector2D(0, 0),
                EndPoint = new Vector2D(48.0, 32.0)
            });
            // This connection takes the "Connection" style and does not use the default "Node".
            AddItem(Localize("Transmission", "Transmission"), new LightningConnection
            {
                StyleName = "Connection",
                StartPoint = new Vector2D(0, 0),
                EndPoint = new Vector2D(48.0, 32.0)
            });
            // A square-bracket callout at 48 by 24, with a bracket width of 10.
            AddItem(Localize("Annotation", "Annotation"), new BracketText
            {
                BracketType = BracketType.Square,
                IsCallout = true,
                Size = new Vector2D(48.0, 24.0),
                AbsoluteBracketWidth = 10.0
            });
        }
    }
}
