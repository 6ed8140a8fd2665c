using System;
using Avalonia.Controls;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;
using Belrelio.Drawing;
using Belrelio.SaaS;

namespace Belrelio.Diagrams;

/// <summary>
/// Registers the services that need the designer's window: dialogs, files, the licence check, the
/// designer's UI, smart tags and the in-place text editor.
/// </summary>
public static class WindowServices
{
    public static void Register(Container c, MainWindow window)
    {
        c.RegisterInstance<MessageDialog>(typeof(IMessageDialog), new MessageDialog(window, c));
        c.RegisterInstance<FileSystemProvider>(typeof(IFileSystemProvider), new FileSystemProvider(window, c));
        c.RegisterInstance<LicenseProvider>(typeof(ILicenseProvider), new LicenseProvider(c));
        var navigation = c.RegisterInstance<XamlUINavigationService>(typeof(IUINavigationService), new XamlUINavigationService(window));
        navigation.AddRoute(typeof(AboutModel), typeof(AboutDialog));
        // The account forms that UserModel and its forms show.
        navigation.AddRoute(typeof(LoginModel), typeof(LoginControl));
        navigation.AddRoute(typeof(RegistrationModel), typeof(RegisterControl));
        navigation.AddRoute(typeof(ProfileModel), typeof(ProfileControl));
        navigation.AddRoute(typeof(RecoverPasswordModel), typeof(RecoverControl));
        c.RegisterInstance<ProgressDialog>(typeof(IProgressDialog), new ProgressDialog(window));
        c.RegisterInstance<EmptyAnalyticsService>(typeof(IAnalyticsService), new EmptyAnalyticsService());
        // Copy and paste between the app's own documents.
        c.RegisterInstance<InternalClipboardProvider>(typeof(IClipboardProvider), new InternalClipboardProvider());
        // These need the designer model, which is built on this container: they are made when
        // first asked for, once the window holds the model.
        RegisterOnFirstUse(c, typeof(IDesignerUIService), () => new UIDesignerService(window.Model, window));
        RegisterOnFirstUse(c, typeof(ISmartTagExecutor), () => new ContextMenuSmartTagsExecutor(window.Model, () => ViewSurface(window)));
        Func<object> textEditor = OnFirstUse(() => new RichTextEditorExecutor(window.Model, () => ViewSurface(window).EditorLayer));
        c.RegisterFactory(typeof(IRichTextEditorExecutor), textEditor);
        c.RegisterFactory(typeof(ITextEditorExecutor), textEditor);
    }

    private static void RegisterOnFirstUse(Container c, Type key, Func<object> create)
    {
        c.RegisterFactory(key, OnFirstUse(create));
    }

    private static Func<object> OnFirstUse(Func<object> create)
    {
        object instance = null;
        return () => instance ??= create();
    }

    private static ViewSurface ViewSurface(MainWindow window)
    {
        return ((MainView)window.Content).DesignerControl.ViewSurface;
    }
}
