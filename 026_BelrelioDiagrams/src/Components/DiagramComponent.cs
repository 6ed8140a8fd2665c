/*
 * A control that builds its dependency container, services and designer model on first demand,
 * when Model is read, a diagram is opened or an assembly is registered. Setup runs in a fixed
 * order: collect built-in assemblies, create the container, raise Initializing, register the
 * composition target and view settings services, run the initializer, build the model, then raise
 * Initialized. The view dependency properties are copied into the view settings when they are
 * created and forwarded by change callbacks after that. Loaded and Unloaded switch the composition
 * target service on and off. Applying the template hands the model to the template's model source
 * and adds hot key handling and license labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Licensing;

namespace Belrelio.Diagrams.Components
{
    [LicenseOption("SSDiagrams")]
    public class DiagramComponent : Control, IDesignerModelProvider
    {
        DesignerModel model;
        /// <summary>
        /// Reading this property builds the whole environment the first time, so even a plain read
        /// has side effects.
        /// </summary>
        public DesignerModel Model
        {
            get
            {
                EnsureModelCreated();
                return model;
            }
        }

        /// <summary>
        /// The as-cast yields null when the designer model's document model is not this concrete
        /// DocumentModel type.
        /// </summary>
        public DocumentModel DocumentModel => Model != null ? Model.DocumentModel as DocumentModel : null;

        public Document Document => DocumentModel?.Document;

        /// <summary>
        /// There is no change callback, so later changes to this value are not forwarded to the
        /// view settings.
        /// </summary>
        public static readonly DependencyProperty ShowDocumentTabsProperty =
            DependencyProperty.Register("ShowDocumentTabs", typeof (bool), typeof (DiagramComponent),
                                        new PropertyMetadata(true));

        public bool ShowDocumentTabs
        {
            get { return (bool) GetValue(ShowDocumentTabsProperty); }
            set { SetValue(ShowDocumentTabsProperty, value); }
        }


        public static readonly DependencyProperty ShowScrollBarsProperty =
            DependencyProperty.Register("ShowScrollBars", typeof (bool), typeof (DiagramComponent),
                                        new PropertyMetadata(true, OnShowScrollBarsChanged));

        public bool ShowScrollBars
        {
            get { return (bool) GetValue(ShowScrollBarsProperty); }
            set { SetValue(ShowScrollBarsProperty, value); }
        }

        static void OnShowScrollBarsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as DiagramComponent;
            self.OnShowScrollBarsChanged((bool) e.NewValue, (bool) e.OldValue);
        }

        /// <summary>
        /// Before InitServices has run, viewSettings is null and the change is dropped here; the
        /// current value is still picked up when ViewSettings is created.
        /// </summary>
        protected virtual void OnShowScrollBarsChanged(bool newValue, bool oldValue)
        {
            if (viewSettings != null)
                viewSettings.ShowScrollBars = newValue;
        }

        /// <summary>
        /// Defaults to the shadowed page view template; changes reach the view settings through
        /// OnViewTemplateChanged.
        /// </summary>
        public static readonly DependencyProperty ViewTemplateProperty =
            DependencyProperty.Register("ViewTemplate", typeof (DataTemplate), typeof (DiagramComponent),
                                        new PropertyMetadata(PageTemplates.PageViewShadowed, OnViewTemplateChanged));

        public DataTemplate ViewTemplate
        {
            get { return (DataTemplate) GetValue(ViewTemplateProperty); }
            set { SetValue(ViewTemplateProperty, value); }
        }

        static void OnViewTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as DiagramComponent;
            self.OnViewTemplateChanged((DataTemplate) e.NewValue, (DataTemplate) e.OldValue);
        }

        protected virtual void OnViewTemplateChanged(DataTemplate newValue, DataTemplate oldValue)
        {
            if (viewSettings != null)
                viewSettings.ViewTemplate = newValue;
        }

        /// <summary>
        /// No default value is given, so this stays null unless it is set.
        /// </summary>
        public static readonly DependencyProperty ViewBackgroundProperty =
            DependencyProperty.Register("ViewBackground", typeof (Brush), typeof (DiagramComponent),
                                        new PropertyMetadata(OnViewBackgroundChanged));

        public Brush ViewBackground
        {
            get { return (Brush) GetValue(ViewBackgroundProperty); }
            set { SetValue(ViewBackgroundProperty, value); }
        }

        static void OnViewBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as DiagramComponent;
            self.OnViewBackgroundChanged((Brush) e.NewValue, (Brush) e.OldValue);
        }

        protected virtual void OnViewBackgroundChanged(Brush newValue, Brush oldValue)
        {
            if (viewSettings != null)
                viewSettings.ViewBackground = newValue;
        }

        /// <summary>
        /// The null check on model keeps setup from running twice. If setup throws before the model
        /// is assigned, the next call starts over with a new container.
        /// </summary>
        void EnsureModelCreated()
        {
            if (model == null)
                InitEnvironment();
        }

        /// <summary>
        /// RegisterAssembly checks this field, not model, to decide whether setup is still needed.
        /// </summary>
        ComponentContainerInitializer initializer;

        /// <summary>
        /// Records the load state so that a composition target service created after Loaded still
        /// starts active.
        /// </summary>
        private bool isLoaded;

        void InitEnvironment()
        {
            InitAssemblies();

            container = new Container();

            // Handlers get the container before the built-in services are registered and before
            // the initializer runs. The model field is still null at this point.
            OnInitializing(new ComponentInitializedArgs(container));
            // The services are registered before initializer.Init, so the container already holds
            // them while the assemblies are processed.
            InitServices();
            initializer = new ComponentContainerInitializer(container, builtInAssemlies);
            initializer.Init();
            // model is set only after Init returns, so EnsureModelCreated treats the environment
            // as missing until this line completes.
            model = new DesignerModel(container);

            OnInitialized(new ComponentInitializedArgs(container));
        }


        Container container;

        /// <summary>
        /// The registered instances are kept in fields so that the property callbacks and the
        /// Loaded and Unloaded handlers can update them later.
        /// </summary>
        void InitServices()
        {
            // IsActive starts from isLoaded, which covers a control that was loaded before the
            // model was first requested.
            compositionTargetService = container.RegisterInstance(typeof (ICompositionTargetService),
                                                                  new CompositionTargetService()
                                                                      {IsActive = isLoaded});
            // Takes a snapshot of the current dependency property values; later changes arrive
            // through the change callbacks.
            viewSettings = container.RegisterInstance(typeof (IViewSettings),
                                                      new ViewSettings()
                                                          {
                                                              ViewTemplate = ViewTemplate,
                                                              ViewBackground = ViewBackground,
                                                              ShowScrollBars = ShowScrollBars
                                                          });
        }

        public DiagramComponent()
        {
            // Tells the platform to look up the default template by this type.
            DefaultStyleKey = typeof (DiagramComponent);
            Loaded += (d, e) =>
                {
                    isLoaded = true;
                    // The service may not exist yet; in that case isLoaded carries the state until
                    // InitServices reads it.
                    if (compositionTargetService != null)
                        compositionTargetService.IsActive = true;
                };
            Unloaded += (d, e) =>
                {
                    isLoaded = false;
                    if (compositionTargetService != null)
                        compositionTargetService.IsActive = false;
                };
        }

        ViewSettings viewSettings;

        private CompositionTargetService compositionTargetService;

        /// <summary>
        /// Makes sure the environment exists, then hands the assembly to the same initializer that
        /// set up the built-in assemblies.
        /// </summary>
        public void RegisterAssembly(Assembly assembly)
        {
            if (initializer == null)
                InitEnvironment();

            initializer.Register(assembly);
        }


        List<Assembly> builtInAssemlies;

        void InitAssemblies()
        {
            // Rebuilt on each setup run. Entries are taken from marker types and are not
            // deduplicated here.
            builtInAssemlies = new List<Assembly>
                                   {
                                       typeof (Automated).Assembly,
                                       typeof (SelectionService).Assembly,
                                       typeof (IDrawingElement).Assembly,
                                       typeof (Element).Assembly,
                                       typeof (RectangleBaseAdornersProvider).Assembly,
                                       typeof (FlowChartProcess).Assembly,
                                       typeof (Drawing.Connections.IConnectable).Assembly,
                                       typeof (Drawing.Connections.IAutoConnectable).Assembly,
                                       typeof (FlowChartPredefinedProcessAdornersProvider).Assembly,
                                       typeof (ToolboxControl).Assembly,
                                       typeof(Diagrams.UI.DocumentControl).Assembly
                                   };
        }

        #region Initializing

        public event EventHandler<ComponentInitializedArgs> Initializing;

        public void OnInitializing(ComponentInitializedArgs e)
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave a null delegate to invoke.
            EventHandler<ComponentInitializedArgs> handler = Initializing;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Initialized

        public event EventHandler<ComponentInitializedArgs> Initialized;

        public void OnInitialized(ComponentInitializedArgs e)
        {
            EventHandler<ComponentInitializedArgs> handler = Initialized;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        bool IsDesignMode
        {
            // True when the app is neither running out of browser nor hosted in an enabled HTML
            // page, which is the case in a visual designer.
            get { return !(Application.Current.IsRunningOutOfBrowser) && !System.Windows.Browser.HtmlPage.IsEnabled; }
        }

        public override void OnApplyTemplate()
        {
            // Returns null when the template has no Grid part named root.
            var root = GetTemplateChild("root") as Grid;

            // License labels are skipped in the designer and shown only at run time.
            if (!IsDesignMode)
                InsertNagLabels(root);
            if (root != null)
            {
                // The model is only handed to a model source that declares DesignerModel as its
                // type. Reading Model here builds the environment if it has not been built yet.
                var ms = root.Resources["ModelSource"] as IModelSource;
                if (ms != null && ms.ModelType == typeof (DesignerModel))
                    ms.Model = Model;

                var hotKeys = new Control[]
                                  {
                                      new HomeHotKeys(),
                                  };
                if (hotKeys != null)
                    foreach (var htk in hotKeys)
                    {
                        // Each hot key control is added to the tree at zero size, without hit
                        // testing or tab focus, so it has no visible or focus effect. Its
                        // HotKeyManager then targets root, which is the whole template.
                        root.Children.Add(htk);
                        htk.IsHitTestVisible = false;
                        htk.IsTabStop = false;
                        htk.Width = 0;
                        htk.Height = 0;
                        ViewModel.SetPartModel(htk, Model);
                        var hkManager = htk.Resources["hotKeyManager"] as HotKeyManager;
                        if (hkManager != null)
                            hkManager.Target = root;
                    }
            }
        }

        private void InsertNagLabels(Grid root)
        {
            // The unlicensed check comes first, so an unlicensed copy never shows the expiry text;
            // a valid, unexpired license adds nothing.
            if (!LicenseManager.IsLicensed)
            {
                root.Children.Add(new TrialMessage("Unregistered"));
            }
            else if (LicenseManager.IsExpired)
            {
                root.Children.Add(new TrialMessage("License is expired"));
            }
        }

        public void OpenDiagram(Document document, string title, bool isReadOnly = false)
        {
            // Reading Model creates the environment if needed. Navigating with a link that carries
            // the document hands the opening work to the UI service.
            var uiService = Model.UI;

            uiService.Navigate(new DocumentModel.Link()
                                   {
                                       Document = document,
                                       Title = title,
                                       IsReadOnly = isReadOnly
                                   });
        }

        public void OpenDiagram(Stream stream, string title, bool isReadOnly = false)
        {
            // This is needed because the container is used directly here, not through Model. The
            // as-cast yields null when the package does not hold a Document, and that null is
            // passed on.
            EnsureModelCreated();
            var document = container.Resolve<SerializationService>().ReadFromPackage(stream) as Document;
            OpenDiagram(document, title, isReadOnly);
        }

        public void CreateNewDiagram(string title)
        {
            var uiService = Model.UI;

            // The link carries only a title and no Document.
            uiService.Navigate(new DocumentModel.Link()
                                   {
                                       Title = title
                                   });
        }
    }

    public class ComponentInitializedArgs : EventArgs
    {
        public ComponentInitializedArgs(Container container)
        {
            Container = container;
        }

        /// <summary>
        /// The private setter keeps the container fixed after construction.
        /// </summary>
        public Container Container { get; private set; }
    }
}
