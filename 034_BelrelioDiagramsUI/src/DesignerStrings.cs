/*
 * Supplies the designer's captions from the "Designer" section of the localized strings, falling
 * back to built-in English texts. DesignerStrings and DesignerCaptions each hold a private Get
 * with identical logic. Every property calls Get with its own name as the key and its English text
 * as the fallback, on each read. Because both classes read the same section, a key name that
 * appears in both resolves to the same entry.
 */
namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The captions of the designer's panes (layers, pages, fill picker, fill editor, styles), from the "Designer" section of the localized strings.
    /// </summary>
    public partial class DesignerStrings
    {
        /// <summary>
        /// There are two fallback paths. With no current service, the null-conditional call yields
        /// null. A null result from GetString also yields null. In both cases ?? returns
        /// defaultValue, so callers always get a string as long as the default itself is not null.
        /// </summary>
        private static string Get(string name, string defaultValue)
        {
            return LocalizationService.Current?.GetString("Designer", name, defaultValue) ?? defaultValue;
        }

        /// <summary>
        /// The layer and page captions below match the names of the layer and page commands.
        /// </summary>
        public string AddLayer => Get(nameof(AddLayer), "Add layer");

        public string DuplicateLayer => Get(nameof(DuplicateLayer), "Duplicate layer");

        public string RemoveLayer => Get(nameof(RemoveLayer), "Remove layer");

        public string NewPage => Get(nameof(NewPage), "New page");

        public string DuplicatePage => Get(nameof(DuplicatePage), "Duplicate page");

        public string DeletePage => Get(nameof(DeletePage), "Delete page");

        public string MovePageUp => Get(nameof(MovePageUp), "Move up");

        public string MovePageDown => Get(nameof(MovePageDown), "Move down");

        public string Document => Get(nameof(Document), "Document");

        /// <summary>
        /// The fill picker's section titles and the fill editor's captions follow.
        /// </summary>
        public string BasicColors => Get(nameof(BasicColors), "Basic Colors");

        public string Gradients => Get(nameof(Gradients), "Gradients");

        public string MoreFills => Get(nameof(MoreFills), "More fills...");

        public string Themes => Get(nameof(Themes), "Themes");

        public string MoreStyles => Get(nameof(MoreStyles), "More styles...");

        public string Angle => Get(nameof(Angle), "Angle");

        public string LoadImage => Get(nameof(LoadImage), "Load image...");

        public string ClearImage => Get(nameof(ClearImage), "Clear image");

        public string HatchType => Get(nameof(HatchType), "Hatch type");

        public string Background => Get(nameof(Background), "Background");

        public string Hatch => Get(nameof(Hatch), "Hatch");
    }

    /// <summary>
    /// The captions and tooltips of the designer's tool bar and pane tabs, from the "Designer" section of the localized strings.
    /// </summary>
    public class DesignerCaptions
    {
        /// <summary>
        /// This copy of Get reads the same "Designer" section, so a new property here must not
        /// reuse a DesignerStrings key unless the same text is meant.
        /// </summary>
        private static string Get(string name, string defaultValue)
        {
            return LocalizationService.Current?.GetString("Designer", name, defaultValue) ?? defaultValue;
        }

        public string Select => Get(nameof(Select), "Select");

        public string AddShape => Get(nameof(AddShape), "Add shape");

        /// <summary>
        /// AddsShape and AddShape are different keys: "Add shapes" versus "Add shape".
        /// </summary>
        public string AddsShape => Get(nameof(AddsShape), "Add shapes");

        public string NewDocument => Get(nameof(NewDocument), "New document");

        /// <summary>
        /// Label properties give the short button text, and the paired property without Label gives
        /// the longer caption.
        /// </summary>
        public string NewDocumentLabel => Get(nameof(NewDocumentLabel), "New");

        public string OpenFile => Get(nameof(OpenFile), "Open file");

        public string OpenFileLabel => Get(nameof(OpenFileLabel), "Open");

        public string SaveFile => Get(nameof(SaveFile), "Save file");

        public string SaveFileLabel => Get(nameof(SaveFileLabel), "Save");

        public string ZoomIn => Get(nameof(ZoomIn), "Zoom in");

        public string ZoomOut => Get(nameof(ZoomOut), "Zoom out");

        public string AllPages => Get(nameof(AllPages), "All pages");

        /// <summary>
        /// The pane tab captions have keys ending in Pane, which keeps them apart from command keys
        /// such as Arrange or Styles.
        /// </summary>
        public string ToolboxPane => Get(nameof(ToolboxPane), "Toolbox");

        public string LayersPane => Get(nameof(LayersPane), "Layers");

        public string FindPane => Get(nameof(FindPane), "Find");

        public string NotesPane => Get(nameof(NotesPane), "Notes");

        public string ShapePropertiesPane => Get(nameof(ShapePropertiesPane), "Shape");

        public string PagePropertiesPane => Get(nameof(PagePropertiesPane), "Page");

        public string ArrangePane => Get(nameof(ArrangePane), "Arrange");

        public string StylesPane => Get(nameof(StylesPane), "Styles");

        public string FillEditorPane => Get(nameof(FillEditorPane), "Fill");
    }
}
