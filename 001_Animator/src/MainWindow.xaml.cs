/*
 * Runs the main ribbon window of the animation editor and wires it to a shared
 * AnimatorEnvironment. The constructor calls Start, which builds the environment, registers
 * services in its container, sets the main model as DataContext and attaches an MDI manager to the
 * dock site. When the window loads, it restores file state, opens documents named on the command
 * line, restores the dock layout and starts a per-frame tick for the active document. When the
 * window closes, it saves file state and then the dock layout. Ribbon commands forward to the
 * active document model or to the tool windows, guarded against having no active document.
 */
namespace Animator
{
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using Belrelio.Animations.UI;
    using System;
    using System.Windows.Media;
    using Belrelio;
    using Belrelio.SaaS.Xaml;
    using Belrelio.SaaS;
    using Belrelio.Drawing.XamlFileSystemProvider;
    using Belrelio.Drawing;
    using System.Windows.Input;
    using System.Diagnostics;
    using ActiproSoftware.Windows.Controls.Docking.Serialization;
    using ActiproSoftware.Windows.Controls.Docking;

    public partial class MainWindow : ActiproSoftware.Windows.Controls.Ribbon.RibbonWindow, IDesignerToolWindowsHost, IProgressDialog
    {
        /// <summary>
        /// Created in Start, which runs before the Loaded and Closed handlers are attached, so
        /// every handler can use env without a null check.
        /// </summary>
        private AnimatorEnvironment env;
        public MainWindow()
        {
            this.InitializeComponent();
            // Start must run before the event subscriptions so that env and the container
            // registrations exist when Loaded fires.
            this.Start();
            this.Loaded += this.MainWindow_Loaded;
            this.Closed += this.MainWindow_Closed;
        }

        /// <summary>
        /// Handlers are async void, so these awaits resume after the window has already closed;
        /// file state is saved before the dock layout.
        /// </summary>
        private async void MainWindow_Closed(object sender, EventArgs e)
        {
            await env.MainModel.FileModel.SaveState();
            await TrySaveDockLayout();
        }

        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            await env.MainModel.FileModel.RestoreState();
            await TryLoadFiles();
            await TryLoadDockLayout();
            // If no document is open after restoring state and opening command-line files, the
            // backstage is shown.
            if (env.MainModel.DocumentModels.Count == 0)
            {
                this.designerRibbon.ShowBackstage(false);
            }
            // Rendering fires once per WPF frame, so the active document's OnTick runs at the
            // display rate; the null-conditional skips the tick when no document is active.
            CompositionTarget.Rendering += CompositionTarget_Rendering;
            env.MainModel.Container.Resolve<Belrelio.SaaS.UserModel>().UpdateUserSession();
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            env.MainModel.DocumentModel?.OnTick();
        }

        private async Task TryLoadFiles()
        {
            // The first argument is the program path, hence Skip(1); for example, args [exe,
            // a.xaml, b.xaml] opens a.xaml and b.xaml. Any file that fails to open is ignored so
            // the rest still load.
            var files = Environment.GetCommandLineArgs();
            foreach(var file in files.Skip(1))
            {
                try
                {
                    await env.MainModel.FileModel.OpenDocument(new XamlFile(file), false, null);
                }
                catch
                {
                }
            }
        }

        private void Start()
        {
            // All registrations cast MainModel.Container to Belrelio.Container; registering the
            // window as IProgressDialog lets anything that resolves that interface toggle
            // progressControl here.
            env = new AnimatorEnvironment();
            ((Belrelio.Container)env.MainModel.Container).RegisterInstance<MainWindow>(typeof(IProgressDialog), this);
            ((Belrelio.Container)env.MainModel.Container).RegisterInstance(typeof(Belrelio.Drawing.ITextEditorExecutor), new TextEditorExecutor());
            // RegisterInstance returns the instance it registered, so the routes below are added
            // to the same navigation service; each route maps an account model type to the control
            // that shows it.
            var navigation = ((Belrelio.Container)env.MainModel.Container).RegisterInstance<Belrelio.XamlUINavigationService>(typeof(Belrelio.IUINavigationService), new Belrelio.XamlUINavigationService());
            navigation.AddRoute(typeof(LoginModel), typeof(LoginControl));
            navigation.AddRoute(typeof(RecoverPasswordModel), typeof(RecoverControl));
            navigation.AddRoute(typeof(RegistrationModel), typeof(RegisterControl));
            navigation.AddRoute(typeof(ChangeEMailModel), typeof(ChangeEMailControl));
            navigation.AddRoute(typeof(ChangePasswordModel), typeof(ChangePasswordControl));
            navigation.AddRoute(typeof(CouponModel), typeof(CouponControl));
            navigation.AddRoute(typeof(ProfileModel), typeof(ProfileControl));
            navigation.AddRoute(typeof(SubscriptionManagerModel), typeof(SubscriptionManagerControl));

            this.DataContext = env.MainModel;

            // The manager is created only for its effect on the dock site; no reference to it is
            // kept.
            new DesignerMdiManager(env.MainModel, this.dockSite);
            this.designerRibbon.ToolWindowsHost = this;
        }

        private async Task TryLoadDockLayout()
        {
            try
            {
                // Reads docksitelayout.info through the container's file provider; a null file or
                // any exception leaves the default layout in place.
                var file = await env.MainModel.Container.Resolve<IFileSystemProvider>().GetLocalFile(@"docksitelayout.info", null);
                if (file != null)
                {
                    using (var stream = await file.OpenStreamForReadAsync())
                    {
                        var serializer = new DockSiteLayoutSerializer();
                        serializer.LoadFromStream(stream, dockSite);
                    }
                }
            }
            catch
            {
            }
        }

        private async Task TrySaveDockLayout()
        {
            try
            {
                // Writes the full dock site state (behavior All) to the same file that
                // TryLoadDockLayout reads; failures are swallowed so closing does not throw from
                // here.
                var file = await env.MainModel.Container.Resolve<IFileSystemProvider>().CreateLocalFile(@"docksitelayout.info", null);
                if (file != null)
                {
                    using (var stream = await file.OpenStreamForWriteAsync())
                    {
                        var serializer = new DockSiteLayoutSerializer();
                        serializer.SerializationBehavior = DockSiteSerializationBehavior.All;
                        serializer.SaveToStream(stream, dockSite);
                    }
                }
            }
            catch
            {
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click_2(object sender, ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs e)
        {
            this.Start();
        }

        /// <summary>
        /// The message argument is not displayed; only the progress control's visibility changes.
        /// </summary>
        void IProgressDialog.Show(string message)
        {
            this.progressControl.Visibility = Visibility.Visible;
        }

        void IProgressDialog.Hide()
        {
            this.progressControl.Visibility = Visibility.Hidden;
        }

        private void newCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.designerRibbon.ShowBackstage(false);
        }

        private void boldCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The toggle runs only when a document is active and its bold property is enabled;
            // otherwise the command does nothing.
            if (env.MainModel.DocumentModel != null && env.MainModel.DocumentModel.IsBoldProperty.IsEnabled)
            {
                var property = env.MainModel.DocumentModel.IsBoldProperty;
                property.Value = !property.Value;
            }
        }

        private void italicCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Same guard as bold: with no active document or a disabled italic property, the
            // command is a no-op.
            if (env.MainModel.DocumentModel != null && env.MainModel.DocumentModel.IsItalicProperty.IsEnabled)
            {
                var property = env.MainModel.DocumentModel.IsItalicProperty;
                property.Value = !property.Value;
            }
        }

        private void buyNow_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://vendor.example/Prices"));
        }

        private void printCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.designerRibbon.ShowBackstage(true);
        }

        private void dockSite_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void zoomInCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Zooming is delegated to the document's view model and is skipped when no document is
            // active.
            if (env.MainModel.DocumentModel != null)
            {
                env.MainModel.DocumentModel.ViewModel.ZoomIn();
            }
        }

        private void zoomOutCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (env.MainModel.DocumentModel != null)
            {
                env.MainModel.DocumentModel.ViewModel.ZoomOut();
            }
        }

        private void updateUserInfo_Click(object sender, RoutedEventArgs e)
        {
            env.MainModel.Container.Resolve<Belrelio.SaaS.UserModel>().UpdateUserSession();
        }

        /// <summary>
        /// Together with the two methods below, this implements IDesignerToolWindowsHost for the
        /// ribbon, which Start set as its ToolWindowsHost; each method activates the matching tool
        /// window.
        /// </summary>
        public void ShowLayersWindow()
        {
            this.layersToolWindow.Activate();
        }
        public void ShowTimelineWindow()
        {
            this.timelineToolWindow.Activate();
        }
        public void ShowFillPicker()
        {
            this.fillToolWindow.Activate();
        }
    }
}
