/*
 * Adds the use case diagram category to the UML toolbox at the base priority plus 70, filled by
 * AddGroupUseCase from the UML builder base.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  public class UmlUseCaseToolboxBuilder : UmlToolboxBuilderBase
  {
    protected override string GetCategoryCaption()
    {
      return Localize("UseCaseDiagram", "Use case diagram");
    }

    protected override string GetCategoryName()
    {
      return "UseCaseDiagram";
    }

    public override int Priority
    {
      get
      {
        return base.Priority + 70;
      }
    }

    protected override void CreateElements()
    {
      AddGroupUseCase();
    }

  }
}
