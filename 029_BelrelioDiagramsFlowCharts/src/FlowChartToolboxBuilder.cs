/*
 * Fills the shared "FlowCharts" toolbox group with twenty-nine standard flow chart shapes, each
 * created in CreateElements and passed to AddItem with a localized caption. Unlike the EPC and
 * swimlane builders, it overrides no category getters and sets no style names. Sizes are set on
 * only five shapes; the rest keep whatever size their own constructors give them.
 */
using System.Windows;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Represents a toolbox builder for flow chart items.
	/// </summary>
	public class FlowChartToolboxBuilder : ToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			return Localize("FlowCharts", "Flow charts");
		}

		protected override string GetGroupName()
		{
			return "FlowCharts";
		}

		public override int Priority
		{
			get
			{
				// 5000 is the lowest of the three builders in this group, next to 5001 for
				// swimlanes and 5003 for EPC.
				return 5000;
			}
		}

        protected override string GetLocalizeSectionName()
		{
            return "Belrelio.Diagrams.FlowCharts.FlowCharts";
		}

        protected override string GetDefaultStyleName()
        {
            // Only this getter names a style in this builder, because none of the items below sets
            // StyleName.
            return "Node";
        }

		protected override void CreateElements()
		{
			// This shared 32 by 32 size is applied only to the on-page reference, Or and summing
			// junction shapes.
			var size = new Vector2D(32, 32);

			// Some calls pass only the key, while the two-argument calls also pass readable text
			// such as "Predefined process" alongside it.
			AddItem(Localize ("Process"), new FlowChartProcess ());
            AddItem(Localize("PredefinedProcess", "Predefined process"), new FlowChartPredefinedProcess());
            AddItem(Localize("AlternateProcess", "Alternate process"), new FlowChartAlternateProcess());
			AddItem(Localize ("Delay"), new FlowChartDelay ());
			AddItem(Localize ("Preparation"), new FlowChartPreparation ());
            AddItem(Localize("ManualOperation", "Manual operation"), new FlowChartManualOperation());
			AddItem(Localize ("Terminator"), new FlowChartTerminator ());
			AddItem(Localize ("Decision"), new FlowChartDecision ());
			AddItem(Localize ("OnPageReference", "On-page reference"), new FlowChartOnPageReference () { Size = size });
			AddItem(Localize ("OffPageReference", "Off-page reference"), new FlowChartOffPageReference ());
			AddItem(Localize ("Merge"), new FlowChartMerge ());
			AddItem(Localize ("Extract"), new FlowChartExtract ());
			AddItem(Localize("Or"), new FlowChartOr() { Size = size });
            AddItem(Localize("SummingJunction", "Summing junction"), new FlowChartSummingJunction() { Size = size });
			AddItem(Localize ("Data"), new FlowChartData ());
			AddItem(Localize ("Document"), new FlowChartDocument ());
            AddItem(Localize("MultiDocument", "Multi document"), new FlowChartMultiDocument());
			AddItem(Localize ("Display"), new FlowChartDisplay ());
            AddItem(Localize("ManualInput", "Manual input"), new FlowChartManualInput());
			AddItem(Localize ("Card"), new FlowChartCard ());
            AddItem(Localize("PunchedTape", "Punched tape"), new FlowChartPunchedTape());
            AddItem(Localize("ExternalData", "External data"), new FlowChartExternalData());
			AddItem(Localize ("DataBase"), new FlowChartDataBase ());
            AddItem(Localize("DirectAccess", "Direct access"), new FlowChartDirectAccess());
            AddItem(Localize("InternalStorage", "Internal storage"), new FlowChartInternalStorage());
            AddItem(Localize("SequentialAccessStorage", "Sequential access storage"), new FlowChartSequentialAccessStorage());
			// Collate and Sort are the only shapes given the narrower 24 by 32 size, which is
			// built inline for each of them instead of reusing size.
			AddItem(Localize ("Collate"), new FlowChartCollate () { Size = new Vector2D (24, 32) });
			AddItem(Localize ("Sort"), new FlowChartSort () { Size = new Vector2D (24, 32) });
            AddItem(Localize("LoopLimit", "Loop limit"), new FlowChartLoopLimit());
		}
	}
}
