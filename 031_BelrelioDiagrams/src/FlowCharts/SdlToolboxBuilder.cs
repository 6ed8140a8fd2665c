/*
 * Defines the SDL diagram category under the "BusinessDiagrams" group, with priority 5005,
 * localization section "Belrelio.Diagrams.FlowCharts.Sdl" and default style "Node". CreateElements
 * adds 23 shape templates, each with a localized caption. Most are created with an object
 * initializer that sets style and size. The two divided shapes come from static Build methods that
 * take the size and style as arguments.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Toolbox builder for SDL diagram.
    /// </summary>
    public class SdlToolboxBuilder : ToolboxBuilderBase
    {
        /// <inheritdoc/>
        protected override string GetGroupCaption()
        {
            return LocalizeGroup("BusinessDiagrams", "Business Diagrams");
        }

        /// <inheritdoc/>
        protected override string GetGroupName()
        {
            return "BusinessDiagrams";
        }

        /// <inheritdoc/>
        protected override string GetCategoryCaption()
        {
            return Localize("SdlDiagram", "SDL diagram");
        }

        /// <inheritdoc/>
        protected override string GetCategoryName()
        {
            return "Sdl";
        }

        /// <inheritdoc/>
        public override int Priority
        {
            get
            {
                return 5005;
            }
        }

        /// <inheritdoc/>
        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams.FlowCharts.Sdl";
        }

        /// <inheritdoc/>
        protected override string GetDefaultStyleName()
        {
            // This default style is returned to the base class, yet every entry below still sets
            // its own numbered "Node n" style.
            return "Node";
        }

        /// <inheritdoc/>
        protected override void CreateElements()
        {
            // Three sizes are used: s1size 48×32 for most shapes, s2size 32×42 (taller than wide)
            // only for the two divided shapes, and s3size 32×32 for Return cte and On-page
            // reference.
            var s1size = new Vector2D(48, 32);
            var s2size = new Vector2D(32, 42);
            var s3size = new Vector2D(32, 32);

            // Style numbers group related shapes. 1 is for starts and 2 for procedures. 3 covers
            // create request, alternative, return and decisions. 4 is for messages, 5 for save,
            // documents and storage, 6 for divided shapes, and 7 for the terminator and
            // references.
            AddItem(Localize("Start"), new SdlStart() { StyleName = "Node 1", Size = s1size });
            AddItem(Localize("StartNtype", "Start N-type"), new SdlStartN() { StyleName = "Node 1", Size = s1size });
            AddItem(Localize("StartXtype", "Start X-type"), new SdlStartX() { StyleName = "Node 1", Size = s1size });
            AddItem(Localize("Procedure"), new SdlProcedure() { StyleName = "Node 2", Size = s1size });
            AddItem(Localize("ProcedureNtype", "Procedure N-type"), new SdlProcedureN() { StyleName = "Node 2", Size = s1size });
            AddItem(Localize("ProcedureXtype", "Procedure X-type"), new SdlProcedureX() { StyleName = "Node 2", Size = s1size });
            AddItem(Localize("CreateRequest", "Create Request"), new SdlCreateRequest() { StyleName = "Node 3", Size = s1size });
            AddItem(Localize("Alternative"), new SdlAlternative() { StyleName = "Node 3", Size = s1size });
            AddItem(Localize("ReturnCte", "Return cte"), new SdlReturnCte() { StyleName = "Node 3", Size = s3size });
            AddItem(Localize("Decision1", "Decision 1"), new SdlDecision1() { StyleName = "Node 3", Size = s1size });
            AddItem(Localize("Decision2", "Decision 2"), new SdlDecision2() { StyleName = "Node 3", Size = s1size });
            AddItem(Localize("MessageFrom", "Message from"), new SdlMessageFrom() { StyleName = "Node 4", Size = s1size });
            AddItem(Localize("MessageTo", "Message to"), new SdlMessageTo() { StyleName = "Node 4", Size = s1size });
            AddItem(Localize("PrimitiveFromCall", "Primitive from call"), new SdlPrimitiveFrom() { StyleName = "Node 4", Size = s1size });
            AddItem(Localize("Save"), new SdlSave() { StyleName = "Node 5", Size = s1size });
            AddItem(Localize("Document"), new SdlDocument() { StyleName = "Node 5", Size = s1size });
            AddItem(Localize("MultiDocument", "Multi document"), new SdlMultiDocument() { StyleName = "Node 5", Size = s1size });
            AddItem(Localize("DiskStorage", "Disk storage"), new SdlDiskStorage() { StyleName = "Node 5", Size = s1size });
            // Built by a factory instead of an initializer; size and style go in as arguments and
            // are not set again here.
            AddItem(Localize("Divided"), SdlDivided.BuildSdlDivided(s2size, "Node 6"));
            AddItem(Localize("DividedEvent", "Divided event"), SdlDividedEvent.BuildSdlDividedEvent(s2size, "Node 6"));
            AddItem(Localize("Terminator", "Terminator"), new SdlTerminator() { StyleName = "Node 7", Size = s1size });
            AddItem(Localize("OnPageReference", "On-page reference"), new SdlOnPageReference() { StyleName = "Node 7", Size = s3size });
            AddItem(Localize("OffPageReference", "Off-page reference"), new SdlOffPageReference() { StyleName = "Node 7", Size = s1size });
        }
    }
}
