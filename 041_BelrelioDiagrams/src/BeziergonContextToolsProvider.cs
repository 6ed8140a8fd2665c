/*
 * Supplies the ribbon context tools shown when a Beziergon is selected. The attribute ties the
 * provider to that shape type, and the overridden members give TabBaseContextToolsProvider the
 * context key, tab name, sub-model name, a localized caption and level 2. CreateSubmodel and
 * CreateTab then build the BeziergonUIModel and BeziergonTab that back the tab.
 */
using System.Windows.Controls;
using Belrelio.Diagrams.DesignTime.UI;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [ContextToolsProvider(typeof(Beziergon))]
    public class BeziergonContextToolsProvider: TabBaseContextToolsProvider<Beziergon>
    {
        protected override string ContextReference
        {
            get { return "BEZIERGON"; }
        }

        protected override string TabName
        {
            get { return "BeziergonTab"; }
        }

        protected override string SubModelName
        {
            get { return "Beziergon"; }
        }

        protected override string ContextReferenceText
        {
            get { return LocalizationManager.GetString("Ribbon", "BeziergonTools", "Path Tools"); }
        }

        protected override int ContextReferenceLevel
        {
            get { return 2; }
        }

        protected override SubModel CreateSubmodel(IContainer container, DocumentModel model, string name)
        {
            return new BeziergonUIModel(Container, model, name);
        }

        protected override Control CreateTab()
        {
            return new BeziergonTab();
        }
    }
}
