/*
 * Fills the All Shapes category of the flow charts group with the full set of flow chart symbols,
 * two lightning transmission items and a bracket annotation. Most shapes are created with no size,
 * so they keep whatever their own constructors set; a few take one of two local sizes. The other
 * overrides return fixed strings and a priority of 5002. The group name and localization section
 * match MostUsedFlowChartToolboxBuilder, which lists four of these same shapes.
 */
using Belrelio.Drawing;
using System.Diagnostics;

namespace Belrelio.Diagrams.FlowCharts
{
    public  class FlowChartToolboxBuilder : ToolboxBuilderBase
    {

        /// <summary>
        /// The category name contains a space and is identical to the English caption text passed
        /// in GetCategoryCaption.
        /// </summary>
        protected   override string GetCategoryName()
        {
            return "All Shapes";
        }


        protected   override string GetCategoryCaption()
        {
            return Localize("AllShapes", "All Shapes");
        }

        /// <summary>
        /// Unlike the other builders in these files, this group caption goes through Localize
        /// rather than LocalizeGroup.
        /// </summary>
        protected   override string GetGroupCaption()
        {
            return Localize("FlowCharts", "Flow charts");
        }

        protected   override string GetGroupName()
        {
            return "FlowCharts";
        }

        public override int Priority
        { get { return 5002; } }

        protected   override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.FlowCharts";
        }

        protected   override string GetDefaultStyleName()
        {
            return "Node";
        }

        protected   override void CreateElements()
        {
            // The 32 by 32 square is used for the on-page reference, Or, summing junction and
            // sequential access storage. The 24 by 32 size, narrower than tall, is used for
            // collate and sort.
            var mediumSmallShape = new Vector2D(32, 32);
            var narrowWideShape = new Vector2D(24, 32);

            AddItem(Localize("Process"), new FlowChartProcess());

            AddItem(Localize("PredefinedProcess", "Predefined process"), new FlowChartPredefinedProcess());

            AddItem(Localize("AlternateProcess", "Alternate process"), new FlowChartAlternateProcess());

            AddItem(Localize("Delay"), new FlowChartDelay());

            AddItem(Localize("Preparation"), new FlowChartPreparation());

            AddItem(Localize("ManualOperation", "Manual operation"), new FlowChartManualOperation());

            AddItem(Localize("Terminator"), new FlowChartTerminator());

            AddItem(Localize("Decision"), new FlowChartDecision());
          
            AddItem(Localize("OnPageReference", "On-page reference"), new FlowChartOnPageReference
            {
                Size = mediumSmallShape
            });

            AddItem(Localize("OffPageReference", "Off-page reference"), new FlowChartOffPageReference());
            
            AddItem(Localize("Merge"), new FlowChartMerge());

            AddItem(Localize("Extract"), new FlowChartExtract());

            AddItem(Localize("Or"), new FlowChartOr
            {
                Size = mediumSmallShape
            });

            AddItem(Localize("SummingJunction", "Summing junction"), new FlowChartSummingJunction
            {
                Size = mediumSmallShape
            });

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

            AddItem(Localize("SequentialAccessStorage", "Sequential access storage"), new FlowChartSequentialAccessStorage
            {
                Size = mediumSmallShape
            });

            AddItem(Localize("Collate"), new FlowChartCollate
            {
                Size = narrowWideShape
            });

            AddItem(Localize("Sort"), new FlowChartSort
            {
                Size = narrowWideShape
            });

            AddItem(Localize("LoopLimit", "Loop limit"), new FlowChartLoopLimit());

            
            // The Transmission key labels two items: this lightning shape and the lightning
            // connection below. Both span (0,0) to (48,32), a 48 by 32 diagonal box. The
            // connection also takes the Connection style instead of the Node default.
            AddItem(Localize("Transmission", "Transmission"), new LightningShape 
            {
                StartPoint = new Vector2D(0,0),
                EndPoint = new Vector2D(48,32)
            });

            AddItem(Localize("Transmission", "Transmission"), new LightningConnection
            {
                StyleName = "Connection",
                StartPoint = new Vector2D(0, 0),
                EndPoint = new Vector2D(48, 32)
            });

            // A left-bracket callout, 48 by 24, whose bracket is set to an absolute width of 10
            // units.
            AddItem(Localize("Annotation", "Annotation"), new AdvancedShapes.BracketText() 
            {
                 BracketType=AdvancedShapes.BracketType.Left,
                  IsCallout=true,
                  Size =new Vector2D(48,24),
                  AbsoluteBracketWidth = 10
            });

        }
    }
}
