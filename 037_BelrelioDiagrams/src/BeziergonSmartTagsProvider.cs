/*
 * Builds a beziergon's smart-tag menu. The first item toggles IsClosed. The second switches the
 * view's current tool to the beziergon tool, or back to the select tool while editing. The base
 * items come last.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Resources;

using Belrelio;

namespace Belrelio.Diagrams
{
  [SmartTagsProvider(typeof(Beziergon))]
  public class BeziergonSmartTagsProvider : SmartTagsProvider<Beziergon>
  {
    public override void GetSmartTags(Beziergon element, IList<SmartTagItem> items)
    {
      if (!element.IsClosed)
        items.Add(new SmartTagCommandItem(Localize("CloseBeziergon", "Close"), "", () => { element.IsClosed = true; }));
      else
        items.Add(new SmartTagCommandItem(Localize("OpenBeziergon", "Open"), "", () => { element.IsClosed = false; }));

      // The tool is checked when the menu is built, so the label matches the tool active at that
      // moment; each action resolves the services again when clicked.
      if (!(Container.Resolve<IViewService>().Tool is BeziergonTool))
        items.Add(new SmartTagCommandItem(Localize("EditBeziergon", "Edit"), "", () => { Container.Resolve<IViewService>().Tool = Container.Resolve<IToolServies>().ResolveTool<BeziergonTool>() ; }));
      else
        items.Add(new SmartTagCommandItem(Localize("EndEditBeziergon", "End edit"), "", () => { Container.Resolve<IViewService>().Tool = Container.Resolve<IToolServies>().ResolveTool<SelectTool>(); }));

      base.GetSmartTags(element, items);
    }
  }
}
