/*
 * Fills the flow-chart group's SDL category with SDL shape items. Each item gets a style name from
 * Node 1 to Node 7, so shapes of one family share a style, and one of three sizes. The two divided
 * shapes come from their own build methods rather than from initializers.
 */
using Belrelio.Drawing;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
  public class SdlToolboxBuilder : ToolboxBuilderBase
  {
    protected override string GetGroupCaption()
    {
      return Localize("FlowCharts", "Flow charts");
    }

    protected override string GetGroupName()
    {
      return "FlowCharts";
    }

    protected override string GetCategoryCaption()
    {
      return Localize("SdlDiagram", "SDL diagram");
    }

    protected override string GetCategoryName()
    {
      return "Sdl";
    }

    public override int Priority
    {
      get
      {
        // A fixed 5005, not derived from a base value the way the cycle builders' priorities are.
        return 5005;
      }
    }

    protected override string GetLocalizeSectionName()
    {
      return "Belrelio.Diagrams.FlowCharts.Sdl";
    }

    /// <summary>
    /// The shape items below set their own StyleName anyway, and the two divided builders are each
    /// passed one.
    /// </summary>
    protected override string GetDefaultStyleName()
    {
      return "Node";
    }

    protected override void CreateElements()
    {
      // Most shapes are 48 by 32. sizeSmall, 32 by 32, is used only for the return and on-page
      // reference shapes, and sizeDecision, 32 by 42, only for the two divided builders.
      var size = new Vector2D(48, 32);
      var sizeDecision = new Vector2D(32, 42);
      var sizeSmall = new Vector2D(32, 32);

      // Items are grouped by style: Node 1 start shapes, Node 2 procedures, Node 3 requests,
      // alternatives and decisions, Node 4 messages, Node 5 storage and documents, Node 6 divided
      // shapes, and Node 7 terminator and page references.
      AddItem(Localize("Start"), new SdlStart() { StyleName = "Node 1", Size = size });
      AddItem(Localize("StartNtype", "Start N-type"), new SdlStartN() { StyleName = "Node 1", Size = size });
      AddItem(Localize("StartXtype", "Start X-type"), new SdlStartX() { StyleName = "Node 1", Size = size });

      AddItem(Localize("Procedure"), new SdlProcedure() { StyleName = "Node 2", Size = size });
      AddItem(Localize("ProcedureNtype", "Procedure N-type"), new SdlProcedureN() { StyleName = "Node 2", Size = size });
      AddItem(Localize("ProcedureXtype", "Procedure X-type"), new SdlProcedureX() { StyleName = "Node 2", Size = size });

      AddItem(Localize("CreateRequest", "Create Request"), new SdlCreateRequest() { StyleName = "Node 3", Size = size });
      AddItem(Localize("Alternative"), new SdlAlternative() { StyleName = "Node 3", Size = size });
      // Uses the square small size instead of the usual 48 by 32.
      AddItem(Localize("ReturnCte", "Return cte"), new SdlReturnCte() { StyleName = "Node 3", Size = sizeSmall });
      AddItem(Localize("Decision1", "Decision 1"), new SdlDecision1() { StyleName = "Node 3", Size = size });
      AddItem(Localize("Decision2", "Decision 2"), new SdlDecision2() { StyleName = "Node 3", Size = size });

      AddItem(Localize("MessageFrom", "Message from"), new SdlMessageFrom() { StyleName = "Node 4", Size = size });
      AddItem(Localize("MessageTo", "Message to"), new SdlMessageTo() { StyleName = "Node 4", Size = size });
      AddItem(Localize("PrimitiveFromCall", "Primitive from call"), new SdlPrimitiveFrom() { StyleName = "Node 4", Size = size });

      AddItem(Localize("Save"), new SdlSave() { StyleName = "Node 5", Size = size });
      AddItem(Localize("Document"), new SdlDocument() { StyleName = "Node 5", Size = size });
      AddItem(Localize("MultiDocument", "Multi document"), new SdlMultiDocument() { StyleName = "Node 5", Size = size });
      AddItem(Localize("DiskStorage", "Disk storage"), new SdlDiskStorage() { StyleName = "Node 5", Size = size });
      // Divided shapes are built by static factories that take the size and the style name,
      // instead of an object initializer with StyleName and Size.
      AddItem(Localize("Divided"), SdlDivided.BuildSdlDivided(sizeDecision, "Node 6"));
      AddItem(Localize("DividedEvent", "Divided event"), SdlDividedEvent.BuildSdlDividedEvent(sizeDecision,"Node 6"));

      AddItem(Localize("Terminator", "Terminator"), new SdlTerminator() { StyleName = "Node 7", Size = size });
      AddItem(Localize("OnPageReference", "On-page reference"), new SdlOnPageReference() { StyleName = "Node 7", Size = sizeSmall });
      AddItem(Localize("OffPageReference", "Off-page reference"), new SdlOffPageReference() { StyleName = "Node 7", Size = size });
    }
  }
}
