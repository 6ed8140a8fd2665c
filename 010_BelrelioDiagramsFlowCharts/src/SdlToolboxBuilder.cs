/*
 * Fills the SDL toolbox category by overriding the base builder's naming hooks and its element
 * factory. The group name, category name, localization section and default style are fixed
 * strings, and the priority is a fixed number. CreateElements builds one preconfigured element per
 * shape, pairs it with a localized caption and passes both to AddItem, with one block per item.
 * The group name and group caption are the same strings the TQM builder in this document returns.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts 
{
    /// <summary>
    /// An automated builder for a toolbox with the SDL-compliant diagram elements.
    /// </summary>
    public class SdlToolboxBuilder : ToolboxBuilderBase
    {
        /// <summary>
        /// Returns the visible group caption.
        /// </summary>
        protected override string GetGroupCaption()
        {
            // The TQM builder returns the same group key and caption, so the two builders return
            // identical values only as long as both are edited together.
            return LocalizeGroup("BusinessDiagrams", "Business Diagrams");
        }

        /// <summary>
        /// Returns the unique group name.
        /// </summary>
        protected override string GetGroupName()
        {
            return "BusinessDiagrams";
        }

        /// <summary>
        /// Returns the visible category caption.
        /// </summary>
        protected override string GetCategoryCaption()
        {
            return Localize("SdlDiagram", "SDL diagram");
        }

        /// <summary>
        /// Returns the unique category name.
        /// </summary>
        protected override string GetCategoryName()
        {
            return "Sdl";
        }

        /// <summary>
        /// Gets the category priority.
        /// </summary>
        public override int Priority
        {
            // A fixed value, not an offset from the base priority. It lies between the swimlane
            // builder's 5001 and the TQM builder's 5006.
            get { return 5005; }
        }
        
        /// <summary>
        /// Returns the localization section name to read the localized strings.
        /// </summary>
        protected override string GetLocalizeSectionName()
        {
            // Only this string and the keys differ from the TQM builder's localization setup. Keys
            // that appear in both builders, such as Procedure and OnPageReference, are therefore
            // read under a different section name in each.
            return "Belrelio.Diagrams.FlowCharts.Sdl";
        }

        /// <summary>
        /// Returns the default style name.
        /// </summary>
        protected override string GetDefaultStyleName()
        {
            // Returns the unnumbered Node name. Every element below is still given its own
            // numbered style name, either in its initializer or as a factory argument.
            return "Node";
        }

        /// <summary>
        /// Creates the toolbox elements.
        /// </summary>
        protected override void CreateElements()
        {
            // Three shared vectors: size (48, 32) for most shapes, sizeSquare (32, 32) for Return
            // cte and On-page reference, and rectSmall (32, 42), which only the two divided shapes
            // receive through their factories.
            var size = new Vector2D(48, 32);
            var rectSmall = new Vector2D(32, 42);
            var sizeSquare = new Vector2D(32, 32);

            // Each if (true) block only opens a scope, so caption and element can be declared
            // again in every block without new names. The condition always holds, so every block
            // runs.
            if (true)
            {
                // The one-argument Localize form appears only with single-word keys. The
                // two-argument calls pass a readable default text next to a key that has no spaces
                // or hyphens.
                var caption = Localize("Start");
                // Style names group the shapes: Node 1 for the start shapes, Node 2 for
                // procedures, Node 3 for requests, alternatives, return and decisions, Node 4 for
                // messages and primitives, Node 5 for storage and documents, Node 6 for the
                // divided shapes and Node 7 for the terminator and references.
                var element = new SdlStart {StyleName = "Node 1", Size = size};
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("StartNtype", "Start N-type");
                var element = new SdlStartN {StyleName = "Node 1", Size = size};
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("StartXtype", "Start X-type");
                var element = new SdlStartX {StyleName = "Node 1", Size = size};
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Procedure");
                var element = new SdlProcedure { StyleName = "Node 2", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("ProcedureNtype", "Procedure N-type");
                var element = new SdlProcedureN { StyleName = "Node 2", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("ProcedureXtype", "Procedure X-type");
                var element = new SdlProcedureX { StyleName = "Node 2", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("CreateRequest", "Create Request");
                var element = new SdlCreateRequest { StyleName = "Node 3", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Alternative");
                var element = new SdlAlternative { StyleName = "Node 3", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("ReturnCte", "Return cte");
                // Return cte takes sizeSquare, the 32 by 32 vector, instead of size.
                var element = new SdlReturnCte { StyleName = "Node 3", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Decision1", "Decision 1");
                var element = new SdlDecision1 { StyleName = "Node 3", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Decision2", "Decision 2");
                var element = new SdlDecision2 { StyleName = "Node 3", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("MessageFrom", "Message from");
                var element = new SdlMessageFrom { StyleName = "Node 4", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("MessageTo", "Message to");
                var element = new SdlMessageTo { StyleName = "Node 4", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("PrimitiveFromCall", "Primitive from call");
                var element = new SdlPrimitiveFrom { StyleName = "Node 4", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Save");
                var element = new SdlSave { StyleName = "Node 5", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Document");
                var element = new SdlDocument { StyleName = "Node 5", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("MultiDocument", "Multi document");
                var element = new SdlMultiDocument { StyleName = "Node 5", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("DiskStorage", "Disk storage");
                var element = new SdlDiskStorage { StyleName = "Node 5", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Divided");
                // Divided comes from a static factory that receives rectSmall and the style name
                // as arguments, rather than from an object initializer on a new instance. The
                // divided event below is built the same way.
                var element = SdlDivided.BuildSdlDivided(rectSmall, "Node 6");
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("DividedEvent", "Divided event");
                var element = SdlDividedEvent.BuildSdlDividedEvent(rectSmall, "Node 6");
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("Terminator", "Terminator");
                var element = new SdlTerminator { StyleName = "Node 7", Size = size };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("OnPageReference", "On-page reference");
                // Square like Return cte, while the off-page reference below keeps size.
                var element = new SdlOnPageReference { StyleName = "Node 7", Size = sizeSquare };
                AddItem(caption, element);
            }

            if (true)
            {
                var caption = Localize("OffPageReference", "Off-page reference");
                // Last item. AddItem is called once per block, 23 times in all.
                var element = new SdlOffPageReference { StyleName = "Node 7", Size = size };
                AddItem(caption, element);
            }
        }
    }
}
