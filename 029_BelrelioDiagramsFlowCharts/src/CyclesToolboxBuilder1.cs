/*
 * Adds a toolbox category of forward arrow cycles; the base class builds six items from this
 * factory pair, with one to six parts each.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  public class CyclesToolboxBuilder1 : CyclesToolboxBuilderBase
  {
    protected override string GetCategoryCaption()
    {
      return Localize("ArrowsCommon", "Arrows common");
    }

    protected override string GetCategoryName()
    {
      return "ArrowsCommon";
    }

    public override int Priority
    {
      get
      {
        // Comes to 10000 + 10 = 10010 with the base value.
        return base.Priority + 10;
      }
    }

    protected override void CreateElements()
    {
      CreateGroup(Localize("Cycle"), () => new ArrowCycle() { Kind = ArrowCycleKind.Forward }, () => new ArrowCyclePart());
    }


  }
}
