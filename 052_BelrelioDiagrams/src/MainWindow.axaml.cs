/*
 * Hosts a MainView as the window's content and puts the window's own keyboard state provider into
 * the view's service container before the caller's registrations run. The view hands back its
 * designer model, which becomes both the DataContext and Model. Key presses and releases are
 * caught on the tunnel phase and passed to the provider. On key-down, Ctrl shortcuts for
 * clipboard, bold and italic go to the document model, except while a text box has focus.
 */
using FluentAvalonia.UI.Controls;
using FluentAvalonia.UI.Windowing;
using System;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Avalonia.Platform.Storage;
using Avalonia.Platform;
using Key = Avalonia.Input.Key;

namespace Belrelio.Diagrams;

public partial class MainWindow : FAAppWindow
{
    /// <summary>
    /// Created once in the constructor and set as Content; MainWindow_Opened also uses it to set
    /// the drag area width.
    /// </summary>
    private MainView _mainView;
    public MainWindow(Action<Container> registerServices)
    {
        LoadIcon();
        InitializeComponent();
        this.Opened += MainWindow_Opened;
        // Tunnel routing delivers keys to the window before the focused control, so the provider
        // sees keys a child would handle.
        this.AddHandler<KeyEventArgs>(InputElement.KeyUpEvent, Win_KeyUp, RoutingStrategies.Tunnel);
        this.AddHandler<KeyEventArgs>(InputElement.KeyDownEvent, Win_KeyDown, RoutingStrategies.Tunnel);
        _mainView = new MainView(c =>
        {
            // The field initializer has already run, so this instance exists here; services that
            // ask for IKeyboardStateProvider get the keys tracked by Win_KeyDown and Win_KeyUp.
            c.RegisterInstance(typeof(Belrelio.Drawing.IKeyboardStateProvider), keyboardStateProvider);
            registerServices(c);
        }
        , (w) =>
        {
            // DataContext feeds the XAML bindings, while Model is what Win_KeyDown reads for
            // shortcuts.
            DataContext = w.MainModel;
            Model = w.MainModel;
        }
        );
        Content = _mainView;
    }

    void LoadIcon()
    {
        // The stream is disposed when the method returns, after the Bitmap has been built from it.
        using var iconStream = Avalonia.Platform.AssetLoader.Open(new Uri("avares://Belrelio.Diagrams.Avalonia/Assets/Icons/Grapholite.ico"));
        Icon = new Avalonia.Media.Imaging.Bitmap(iconStream);
    }

    Belrelio.Drawing.KeyboardStateProvider keyboardStateProvider = new Belrelio.Drawing.KeyboardStateProvider();

    private void MainWindow_Opened(object sender, EventArgs e)
    {
        // With no TitleBar, the content stays below the standard chrome and no drag width is set.
        if (TitleBar != null)
        {
            TitleBar.ExtendsContentIntoTitleBar = true;
            // The drag area keeps a minimum width of 100 (the title bar reports no caption-button
            // inset any more).
            _mainView?.SetDragMinWidth(100);
        }
    }
    public DesignerModel Model { get; private set; }
    private void Win_KeyUp(object sender, KeyEventArgs e)
    {
        keyboardStateProvider.OnRelease(KeyConvert.ToKey(e.Key));
    }



    // The window's key bindings: Avalonia runs them before the focused control sees a key, so they
    // are set aside while a text box has focus (checked as the modifier goes down) and the box keeps
    // its own editing keys.
    private System.Collections.Generic.List<KeyBinding> _keyBindings;

    private void Win_KeyDown(object sender, KeyEventArgs e)
    {
        keyboardStateProvider.OnPress(KeyConvert.ToKey(e.Key));
        // Copied on the first key-down only; each later key-down rebuilds KeyBindings from this
        // copy, so bindings added afterwards are lost.
        _keyBindings ??= new System.Collections.Generic.List<KeyBinding>(KeyBindings);
        KeyBindings.Clear();
        // With a text box focused, the list stays empty for this key; the next key-down outside
        // one restores it.
        if (FocusManager?.GetFocusedElement() is not TextBox)
        {
            KeyBindings.AddRange(_keyBindings);
        }
        if (FocusManager?.GetFocusedElement() is not TextBox)
        {
            // For example, Ctrl+C copies only when CopyIsEnabled returns true; a null
            // DocumentModel counts as disabled, and the key goes on unhandled.
            if (e.KeyModifiers.HasFlag(KeyModifiers.Control))
            {
                switch (e.Key)
                {
                    case Key.C:
                        if (Model.DocumentModel?.CopyIsEnabled() ?? false)
                        {
                            Model.DocumentModel?.Copy();
                            e.Handled = true;
                        }
                        break;
                    case Key.X:
                        if (Model.DocumentModel?.CutIsEnabled() ?? false)
                        {
                            Model.DocumentModel?.Cut();
                            e.Handled = true;
                        }
                        break;
                    case Key.V:
                        if (Model.DocumentModel?.PasteIsEnabled() ?? false)
                        {
                            Model.DocumentModel?.Paste();
                            e.Handled = true;
                        }
                        break;
                    case Key.B:
                        if (Model.DocumentModel?.IsBoldProperty.IsEnabled ?? false)
                        {
                            // The property's value is flipped, so pressing Ctrl+B twice returns it
                            // to where it started.
                            var p = Model.DocumentModel.IsBoldProperty;
                            p.Value = !p.Value;
                            e.Handled = true;
                        }
                        break;
                    case Key.I:
                        if (Model.DocumentModel?.IsItalicProperty.IsEnabled ?? false)
                        {
                            var p = Model.DocumentModel.IsItalicProperty;
                            p.Value = !p.Value;
                            e.Handled = true;
                        }
                        break;
                }
            }
        }
    }
}
