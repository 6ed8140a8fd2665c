/*
 * Code-behind for a designer view that connects its tab strip and side pane to the DesignerModel
 * held in DataContext. Once loaded, it listens for fill-picker requests from the view-state model
 * and switches the right pane to its third tab. Adding a tab asks the file model for a new
 * document. Closing a tab closes its document, and once no documents remain the hosting window
 * closes.
 */
namespace Belrelio.Diagrams;

using Belrelio.Drawing;
using Belrelio.Diagrams.UI;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using FluentAvalonia.Core;
using FluentAvalonia.UI.Controls;
using System;
using System.Linq;
using System.Collections.Specialized;

public partial class DesignerControl : UserControl
{
    public DesignerControl()
    {  
        InitializeComponent();
        // Model is read only when the view loads, so DataContext must hold a DesignerModel by
        // then.
        Loaded += DesignerControl_Loaded;
    }

    private void DesignerControl_Loaded(object? sender, RoutedEventArgs e)
    {
        Model.AppViewStateModel.FillPickerRequested += AppViewStateModel_FillPickerRequested;
    }

    private void AppViewStateModel_FillPickerRequested(object? sender, System.EventArgs e)
    {
        rightPaneTabControl.SelectedIndex = 2;
    }

    public DesignerModel Model
    {
        // Throws when DataContext is null or not a DesignerModel.
        get { return DataContext as DesignerModel ?? throw new Exception(); }
    }

    private void TabView_TabItemsChanged(FATabView sender, NotifyCollectionChangedEventArgs args)
    {
        // Closes the window once the bound tab source holds no items.
        if (sender.TabItemsSource is System.Collections.IEnumerable items && !items.Cast<object>().Any())
        {
            this.GetLogicalParent<Window>()?.Close();
        }
    }

    private void AddTabButtonClick(FATabView sender, EventArgs args)
    {
        Model.FileModel.New();
    }
    public ViewSurface ViewSurface
    {
        get { return viewSurface ?? throw new Exception(); }
    }

    private async void TabCloseRequested(FATabView sender, FATabViewTabCloseRequestedEventArgs args)
    {
        // Tabs whose Tag holds no DocumentModel skip the close call but still reach the empty
        // check.
        if (args.Tab is Control control && control.Tag is DocumentModel documentModel)
        { 
            await Model.FileModel.CloseDocument(documentModel, true);
        }
        if (Model.DocumentModels.Count == 0)
        {
            this.GetLogicalParent<Window>()?.Close();
        }
    }
}
