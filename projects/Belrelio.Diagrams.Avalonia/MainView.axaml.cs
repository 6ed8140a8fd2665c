using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Platform;

namespace Belrelio.Diagrams;

/// <summary>
/// The window's content: creates the workspace once the view is in a window (the window's
/// services need it) with those services, opens the first document and hands the workspace
/// back; holds the designer control with its toolbars and panes.
/// </summary>
public partial class MainView : UserControl
{
    private readonly Action<Container> registerServices;
    private readonly Action<AppWorkspace> onReady;

    public MainView(Action<Container> registerServices, Action<AppWorkspace> onReady)
    {
        this.registerServices = registerServices;
        this.onReady = onReady;
        InitializeComponent();
        AttachedToVisualTree += MainView_AttachedToVisualTree;
    }

    public AppWorkspace Workspace { get; private set; }

    public DesignerControl DesignerControl => designerControl;

    private void MainView_AttachedToVisualTree(object sender, VisualTreeAttachmentEventArgs e)
    {
        AttachedToVisualTree -= MainView_AttachedToVisualTree;
        // The strings and the window's services go into the container before the designer model is
        // built on it.
        var workspace = new AppWorkspace(c =>
        {
            using (var strings = AssetLoader.Open(new Uri("avares://Belrelio.Diagrams.Avalonia/Assets/Localizations/English.xml")))
                LocalizationService.Current.Load(strings);
            registerServices(c);
        });
        AppWorkspace.FixLocalization(LocalizationService.Current);
        Workspace = workspace;
        DataContext = workspace.MainModel;
        onReady(workspace);
        workspace.CreateDoc();
    }

    /// <summary>
    /// Keeps the tab strip's empty drag region at least this wide.
    /// </summary>
    public void SetDragMinWidth(double width)
    {
        var region = designerControl.FindControl<Panel>("CustomDragRegion");
        if (region != null)
            region.MinWidth = width;
    }
}
