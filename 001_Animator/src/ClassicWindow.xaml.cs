/*
 * Hosts the main designer window. The constructor builds the animator environment and registers
 * this window as the progress dialog, plus a text editor executor and a navigation service that
 * maps models to controls. It then sets the main model as DataContext and attaches an MDI manager
 * to the dock site. Loading restores saved file state, opens command-line files and the saved dock
 * layout, shows the new-document gallery if nothing is open, starts a per-frame tick and refreshes
 * the user session. Closing saves file state and then the dock layout. Most command handlers act
 * on the active document model and do nothing when none is open.
 */
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Belrelio;
using Belrelio.Animations;
using Belrelio.Animations.UI;
using Belrelio.SaaS;
using Belrelio.SaaS.Xaml;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using Belrelio.Animations.UI;
using Belrelio.SaaS.Xaml;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Belrelio.SaaS;
using System.Xml.Serialization;
using System.IO;
using Belrelio.Drawing.XamlFileSystemProvider;

namespace Animator
{
    public partial class ClassicWindow : Window, IProgressDialog
    {
        /// <summary>
        /// Start runs right after InitializeComponent because it needs the named dockSite element.
        /// The handlers are hooked afterwards, so Loaded and Closed always find env built.
        /// </summary>
        public ClassicWindow()
        {

            InitializeComponent();
            Start();

            this.Loaded += MainWindow_Loaded;
            this.Closed += MainWindow_Closed;
            this.Activated += ClassicWindow_Activated;
        }

        private void ClassicWindow_Activated(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Runs as async void after the window has closed, so nothing waits for the saves. File
        /// state is saved first, and only the layout save catches its own errors, so an exception
        /// from SaveState ends the handler before the layout is written.
        /// </summary>
        private async void MainWindow_Closed(object sender, EventArgs e)
        {
            await env.MainModel.FileModel.SaveState();
            await TrySaveDockLayout();
        }

        /// <summary>
        /// Documents are restored and opened before the layout load and the gallery check, so the
        /// count covers restored and command-line documents alike. Rendering is hooked only
        /// afterwards, so OnTick never runs during the restore.
        /// </summary>
        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            await env.MainModel.FileModel.RestoreState();
            await TryLoadFiles();
            await TryLoadDockLayout();

            if (env.MainModel.DocumentModels.Count == 0)
            {
                newGallery.Visibility = Visibility.Visible;
            }

            CompositionTarget.Rendering += CompositionTarget_Rendering;

            env.MainModel.Container.Resolve<UserModel>().UpdateUserSession();
        }

        /// <summary>
        /// Fires once per frame that WPF renders; the null-conditional skips the tick while no
        /// document is active.
        /// </summary>
        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            env.MainModel.DocumentModel?.OnTick();
        }

        /// <summary>
        /// Element 0 of GetCommandLineArgs is the program path, so it is skipped. For example,
        /// arguments "Animator.exe a.xaml b.xaml" open a.xaml and then b.xaml. Each file is tried
        /// on its own, so one that fails to open is skipped and the rest still open.
        /// </summary>
        private async Task TryLoadFiles()
        {
            string[] arguments = Environment.GetCommandLineArgs();
            foreach (var fileName in arguments.Skip(1).ToArray())
            {
                try
                {
                    await env.MainModel.FileModel.OpenDocument(new XamlFile(fileName), false, null);
                }
                catch { }
            }
        }

        /// <summary>
        /// Set once by Start in the constructor; every handler reads it afterwards without a null
        /// check.
        /// </summary>
        AnimatorEnvironment env;
        private void Start()
        {
            // Container is cast to reach RegisterInstance. Registering this window as
            // IProgressDialog lets code that resolves the interface show and hide progressControl.
            env = new AnimatorEnvironment();
            (env.MainModel.Container as Container).RegisterInstance(typeof(IProgressDialog), this);
            (env.MainModel.Container as Container).RegisterInstance(typeof(ITextEditorExecutor), new TextEditorExecutor());

            // RegisterInstance returns the registered instance, so the routes below are added to
            // it.
            var navigationService = (env.MainModel.Container as Container).RegisterInstance(typeof(IUINavigationService), new XamlUINavigationService());

            // Register models and view controllers.
            navigationService.AddRoute(typeof(ExportModel), typeof(ExportControl));
            navigationService.AddRoute(typeof(LoginModel), typeof(LoginControl));
            navigationService.AddRoute(typeof(RecoverPasswordModel), typeof(RecoverControl));
            navigationService.AddRoute(typeof(RegistrationModel), typeof(RegisterControl));
            navigationService.AddRoute(typeof(ChangeEMailModel), typeof(ChangeEMailControl));
            navigationService.AddRoute(typeof(ChangePasswordModel), typeof(ChangePasswordControl));
            navigationService.AddRoute(typeof(CouponModel), typeof(CouponControl));
            navigationService.AddRoute(typeof(ProfileModel), typeof(ProfileControl));
            navigationService.AddRoute(typeof(SubscriptionManagerModel), typeof(SubscriptionManagerControl));

            // From here on, XAML bindings resolve against the main model.
            this.DataContext = env.MainModel;

            var mdiManager = new DesignerMdiManager(env.MainModel, dockSite);
        }

        /// <summary>
        /// Reads the file name that TrySaveDockLayout writes. A null file leaves the layout defined
        /// in XAML untouched. Any failure while resolving, opening or parsing is swallowed, so a
        /// bad layout file never stops startup.
        /// </summary>
        private async Task TryLoadDockLayout()
        {
            try
            {
                var file = await env.MainModel.Container.Resolve<IFileSystemProvider>().GetLocalFile("docksitelayout.info", null);
                if (file != null)
                {
                    using (var stream = await file.OpenStreamForReadAsync())
                    {
                        DockSiteLayoutSerializer dockSiteLayoutSerializer = new DockSiteLayoutSerializer();
                        dockSiteLayoutSerializer.LoadFromStream(stream, dockSite);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes to the same local file name that TryLoadDockLayout reads, with every serializable
        /// part of the layout included. Errors are swallowed so closing goes on regardless.
        /// </summary>
        private async Task TrySaveDockLayout()
        {
            try
            {
                var file = await env.MainModel.Container.Resolve<IFileSystemProvider>().CreateLocalFile("docksitelayout.info", null);
                if (file != null)
                {
                    using (var stream = await file.OpenStreamForWriteAsync())
                    {
                        DockSiteLayoutSerializer dockSiteLayoutSerializer = new DockSiteLayoutSerializer();
                        dockSiteLayoutSerializer.SerializationBehavior = DockSiteSerializationBehavior.All;
                        dockSiteLayoutSerializer.SaveToStream(stream, dockSite);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called through the interface registered in Start. Visible shows the overlay over the
        /// window.
        /// </summary>
        void IProgressDialog.Show(string message)
        {
            progressControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hidden keeps the control's layout space, unlike Collapsed.
        /// </summary>
        void IProgressDialog.Hide()
        {
            progressControl.Visibility = Visibility.Hidden;
        }



        private void newCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            newGallery.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The toggle runs only when a document is active and its bold property is enabled. The
        /// null check comes first, so IsBoldProperty is never read on a null model. For example,
        /// Value true becomes false.
        /// </summary>
        private void boldCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (env.MainModel.DocumentModel != null
                && env.MainModel.DocumentModel.IsBoldProperty.IsEnabled)
            {
                var property = env.MainModel.DocumentModel.IsBoldProperty;
                property.Value = !property.Value;
            }
        }

        /// <summary>
        /// Uses the same guard and toggle as bold, applied to IsItalicProperty.
        /// </summary>
        private void italicCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (env.MainModel.DocumentModel != null
                && env.MainModel.DocumentModel.IsItalicProperty.IsEnabled)
            {
                var property = env.MainModel.DocumentModel.IsItalicProperty;
                property.Value = !property.Value;
            }
        }

        private void buyNow_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://vendor.example/Prices"));
        }

        private void printCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void dockSite_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Does nothing while no document is open; otherwise the active document's view model zooms
        /// in.
        /// </summary>
        private void zoomInCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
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

        /// <summary>
        /// Repeats, on demand, the session refresh that Loaded performs at startup.
        /// </summary>
        private void updateUserInfo_Click(object sender, RoutedEventArgs e)
        {
            env.MainModel.Container.Resolve<UserModel>().UpdateUserSession();
        }

        /// <summary>
        /// Activate brings the docked tool window forward; the show* click handlers below route
        /// through these methods.
        /// </summary>
        public void ShowLayersWindow()
        {
            layersToolWindow.Activate();
        }

        public void ShowActionsWindow()
        {
            actionsToolWindow.Activate();
        }

        public void ShowTimelineWindow()
        {
            timelineToolWindow.Activate();
        }

        public void ShowScenesWindow()
        {
            scenesToolWindow.Activate();
        }

        public void ShowInspectorWindow()
        {
            inspectorToolWindow.Activate();
        }

        /// <summary>
        /// ShowDialog makes the about window modal and blocks this handler until it closes.
        /// SizeToContent fits the window to the about control.
        /// </summary>
        private void ShowAboutWindow()
        {
            var model = this.DataContext as DesignerModel;
            var aboutWindow = new System.Windows.Window()
            {
                Content = new Belrelio.Animations.UI.AboutControl(),
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                WindowStyle = WindowStyle.SingleBorderWindow,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                Title = model.LS["Gallery_About"]
            };

            aboutWindow.ShowDialog();
        }

        /// <summary>
        /// Renders a preview of the active document using its container, document and name. Without
        /// an active document it returns at once. Button_Click and previewCommand_Executed do the
        /// same.
        /// </summary>
        private async void preview_Click(object sender, RoutedEventArgs e)
        {
            var model = env.MainModel.DocumentModel;
            if (model == null)
                return;
            await RenderPreviewUtilities.PreviewRender(model.Container, model.Document, model.DocumentName);
        }

        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            newGallery.Visibility = Visibility.Visible;
        }

        private void closeNewGallery_Click(object sender, RoutedEventArgs e)
        {
            newGallery.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hides the gallery once it reports a created document, just as the close button does.
        /// </summary>
        private void GalleryControl_DocumentCreated(object sender, EventArgs e)
        {
            newGallery.Visibility = Visibility.Hidden;
        }

        private void showScenes_Click(object sender, RoutedEventArgs e)
        {
            ShowScenesWindow();
        }

        private async void Button_Click(object sender, ExecuteRoutedEventArgs e)
        {
            var model = env.MainModel.DocumentModel;
            if (model == null)
                return;
            await RenderPreviewUtilities.PreviewRender(model.Container, model.Document, model.DocumentName);
        }

        private async void previewCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var model = env.MainModel.DocumentModel;
            if (model == null)
                return;
            await RenderPreviewUtilities.PreviewRender(model.Container, model.Document, model.DocumentName);
        }

        private void showInspector_Click(object sender, RoutedEventArgs e)
        {
            ShowInspectorWindow();
        }

        private void showTimeline_Click(object sender, RoutedEventArgs e)
        {
            ShowTimelineWindow();
        }

        private void showLayers_Click(object sender, RoutedEventArgs e)
        {
            ShowLayersWindow();
        }

        private void showActions_Click(object sender, RoutedEventArgs e)
        {
            ShowActionsWindow();
        }

        private void showAbout_Click(object sender, RoutedEventArgs e)
        {
            ShowAboutWindow();
        }

        /// <summary>
        /// The sender must be a Button whose Tag holds a ToolboxItem; any other Tag makes the
        /// as-cast yield a null InsertItem. The item is set before the insert tool is activated,
        /// and the popup is then closed.
        /// </summary>
        private void insertItemButton_Click(object sender, RoutedEventArgs e)
        {
            var designer = env.MainModel.DocumentModel;

            designer.InsertItem = ((sender as System.Windows.Controls.Button).Tag as Belrelio.Drawing.ToolboxItem);
            designer.InsertTool.IsActive = true;
            insertPopupButton.IsPopupOpen = false;
        }
    }
}
