/*
 * Supplies the floor-plan variant of a tabbed context-tools provider by filling in the constant
 * identifiers and the two factory methods that TabBaseContextToolsProvider asks for.
 */
namespace Belrelio.Diagrams
{
    using System.Windows.Controls;
    using Belrelio.Diagrams.DesignTime.UI;
    using Belrelio.Diagrams.FloorPlans;
    using Belrelio.Diagrams.UI;
    using Belrelio.Drawing;
    using Belrelio.Drawing.UI;
    using Belrelio.Drawing.UI.Models;

    [ContextToolsProviderAttribute(typeof(FloorPlanDocumentType))]
    public class FloorPlanContextToolsProvider : TabBaseContextToolsProvider<DocumentType>
    {
        /// <summary>
        /// These four overrides return constant strings, so every instance reports the same
        /// reference, tab name, submodel name and display text.
        /// </summary>
        protected override string ContextReference { get { return "FLOORPLAN"; } }
        protected override string TabName { get { return "FloorPlanTab"; } }
        protected override string SubModelName { get { return "FloorPlan"; } }
        protected override string ContextReferenceText { get { return "Floor Plan Tools"; } }

        protected override Belrelio.SubModel CreateSubmodel(Belrelio.IContainer container, DocumentModel model, string name)
        {
            // Builds a FloorPlanUIModel from the provider's own Container together with the given
            // model and name.
            return new FloorPlanUIModel(this.Container, model, name);
        }

        protected override Control CreateTab()
        {
            // Returns a new FloorPlanTab control on each call.
            return new FloorPlanTab();
        }

    }
}
