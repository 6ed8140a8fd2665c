/*
 * Carries out the designer's UI requests through the shared DesignerModel. It either switches the
 * gallery-visibility flag in the app view state or builds a model from the designer's container.
 * Export builds an ExportModel and shows it in a task dialog whose content is bound to that model.
 * Only when OK is returned does it hand the same model, its chosen format and the current
 * document, page and name to the file model. The TopLevel given at construction is the root every
 * export dialog opens under.
 */
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Threading;
using Belrelio;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;
using FluentAvalonia.UI.Controls;

namespace Belrelio.Diagrams;

public class UIDesignerService : IDesignerUIService
{
    private readonly TopLevel _topLevel;

    public UIDesignerService(DesignerModel designerModel, TopLevel topLevel)
    {
        DesignerModel = designerModel;
        _topLevel = topLevel;
    }

    public DesignerModel DesignerModel { get; }

    public void ShowDesignerUI()
    {
        DesignerModel.AppViewStateModel.State.IsGalleryVisible = false;
    }

    public async void ShowExportUI()
    {
        var m = new ExportModel(DesignerModel.Container, DesignerModel);
        var dialog = new FATaskDialog()
        {
            XamlRoot = _topLevel,
            Header = LocalizationService.Current.GetString("Export", "ExportHeader", "Export"),
            ShowProgressBar = false
        };

        dialog.Content = new ExportParametersControl()
        {
            DataContext = m,
        };

        dialog.Buttons.Add(new FATaskDialogButton(LocalizationService.Current.GetString("Export", "ExportCommand", "Export"), FATaskDialogStandardResult.OK) { IsDefault = true });
        dialog.Buttons.Add(new FATaskDialogButton(LocalizationService.Current.GetString("License", "ButtonCancel", "Cancel"), FATaskDialogStandardResult.Cancel));
        // The returned value is the standard result of the clicked button, so Cancel or any non-OK
        // result exports nothing.
        var result = await dialog.ShowAsync(true);

        if (result is FATaskDialogStandardResult.OK)
        {
            // The model is passed twice in effect: once for its selected format value and once as
            // the parameter set the dialog edited.
            await DesignerModel.FileModel.ExportDocument(DesignerModel.DocumentModel.Document, DesignerModel.DocumentModel.Page, DesignerModel.DocumentModel.DocumentName, m.ExportFormat.Value, m);
        }
    }

    public void ShowNewDocumentUI()
    {
        DesignerModel.GetChildModel<GalleryModel>().LoadRecentItemsAsync();

        // Turning the flag on shows the gallery; ShowDesignerUI turns the same flag off.
        DesignerModel.AppViewStateModel.State.IsGalleryVisible = true;
    }

    public async Task ShowPrintUI()
    {
        var model = new PrintModel(DesignerModel.Container, DesignerModel);
        model.Print();
    }
}
