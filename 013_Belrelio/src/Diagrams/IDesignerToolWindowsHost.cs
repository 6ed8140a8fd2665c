/*
 * Declares the calls a host makes to open the designer's tool windows, with the fill picker taking
 * a fill property name.
 */
namespace Belrelio.Diagrams
{
    public interface IDesignerToolWindowsHost
    {
        void ShowStencilsWindow();
        void ShowIconFinderWindow();
        void ShowDocumentTreeWindow();
        void ShowNotesWindow();
        void ShowFillPicker(string fillProperty);
        void ShowThemeEditor();
        void ShowFindWindow();
    }
}
