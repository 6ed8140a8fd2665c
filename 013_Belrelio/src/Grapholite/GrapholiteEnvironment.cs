/*
 * Builds the dependency container for the desktop diagram application and creates the main
 * DesignerModel from it. Create registers platform services (dialogs, keyboard, clipboard, images,
 * files, rendering) along with serialization, toolbox, gallery, user, feature and constant
 * services. It then feeds every assembly in the static asms list to the container and the
 * serializer, and to the toolbox unless a hook says otherwise. Last come the model, the services
 * that need it, and the file import and export filter lists. Subclasses adjust the result through
 * virtual hooks that Create calls in a fixed order. UpdateLocalization is a separate static helper
 * that adds keyboard shortcuts to tooltip entries.
 */
using System.Collections.Generic;
using Belrelio.Diagrams;
using System.Reflection;
using Belrelio.Drawing;
using Belrelio.Diagrams.UI;
using Belrelio;
using Belrelio.Diagrams.Icons;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.FloorPlans;
using Belrelio.SaaS;
using Belrelio.SaaS.Xaml;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing.Skia;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.UI;

namespace Grapholite
{
    public class GrapholiteEnvironment
    {
        /// <summary>
        /// Assigned only in Create, so it is non-null once the constructor returns.
        /// </summary>
        public DesignerModel MainModel { get; private set; }

        public GrapholiteEnvironment()
        {
            // Create runs the virtual hooks from this constructor, so a subclass override runs
            // before that subclass's own constructor body and must not rely on state that body
            // sets.
            Create();
        }

        private void Create()
        {
            Container container = new Container();

            container.RegisterInstance<XamlMessageDialog>(typeof(IMessageDialog), new XamlMessageDialog());
            container.RegisterInstance<XamlKeyboardStateProvider>(typeof(IKeyboardStateProvider), new XamlKeyboardStateProvider());
            // RegisterInstance returns the instance it registers, so ss can be reused in the
            // assembly loop and by NativeFileOpenFilter.
            SerializationService ss = container.RegisterInstance<SerializationService>(typeof(SerializationService), new SerializationService("Grapholite", "2.0", "3.0,Desktop"));
            ToolboxService ts = new ToolboxService();
            // The theme is set before the toolbox is registered or filled, so later toolbox
            // registration and InitToolboxService already see it.
            ts.DefaultTheme = ThemeBuilder.BuildDefaultTheme();
            container.RegisterInstance<ToolboxService>(typeof(ToolboxService), ts);
            // Images are looked up under this resource prefix inside the assembly that contains
            // CiscoToolboxBuilder.
            container.RegisterInstance<XamlImageLoaderService>(typeof(IImageLoaderService), new XamlImageLoaderService("Belrelio.Diagrams.Icons/Images/", typeof(CiscoToolboxBuilder).GetTypeInfo().Assembly));
            container.RegisterInstance<XamlClipboardProvider>(typeof(IClipboardProvider), new XamlClipboardProvider());

            // Virtual factory; by default it supplies a GrapholiteGalleryService.
            container.RegisterInstance<IGalleryService>(typeof(IGalleryService), CreateGalleryService());
            container.RegisterInstance<UserService>(typeof(IUserService), new UserService("Grapholite for Desktop", "Grapholite for Desktop", "Grapholite"));
            container.RegisterInstance<UserModel>(typeof(UserModel), new UserModel(container));

            // Each assembly goes to the container and the serializer. The toolbox gets it only
            // when RegisterAllInToolBox returns true, and that hook is asked once per assembly.
            foreach (Assembly asm in asms)
            {
                container.Register(asm);
                ss.Register(asm);
                if (RegisterAllInToolBox())
                {
                    ts.Register(asm);
                }
            }
            // Called after the loop, so an override sees a toolbox that already holds whatever the
            // loop registered.
            InitToolboxService(ts);

            FeaturesService features = new FeaturesService();
            // Subclasses fill features and constants before they are registered, so the model
            // built below can already reach the final values through the container.
            InitFeatures(features);
            container.RegisterInstance<FeaturesService>(typeof(IFeaturesService), features);
            ApplicationConstants constants = new ApplicationConstants();
            InitConstants(constants);
            container.RegisterInstance<ApplicationConstants>(typeof(IApplicationConstants), constants);

            // The model is created only after all services above are registered, because it
            // receives the container.
            MainModel = new DesignerModel(container);
            // The UI service and the smart-tag executor get the model directly rather than
            // resolving it from the container.
            container.RegisterInstance<DesignerUIService>(typeof(IDesignerUIService), new DesignerUIService(container, MainModel));
            container.RegisterInstance<LicenseProvider>(typeof(ILicenseProvider), new LicenseProvider(container));

            container.RegisterInstance<ContextMenuSmartTagsExecutor>(typeof(ISmartTagExecutor), new ContextMenuSmartTagsExecutor(MainModel));
            container.RegisterInstance<HyperlinkExecutor>(typeof(IHyperlinkExecutor), new HyperlinkExecutor());
            // The {0} placeholder in the format string takes a gallery diagram name. The "grl"
            // extension matches the FileExtension constant set in InitConstants.
            container.RegisterInstance<XamlFileSystemProvider>(typeof(IFileSystemProvider), new XamlFileSystemProvider("Grapholite", "/Belrelio.Diagrams.UI.Xaml;component/GalleryDiagrams/{0}.grl", "grl"));
            container.RegisterInstance<AnalyticsService>(typeof(IAnalyticsService), new AnalyticsService());
            // The same renderer instance is reused by the PNG, JPEG and PDF exporters below.
            SkiaImageRenderer renderer = container.RegisterInstance<SkiaImageRenderer>(typeof(IImageRenderer), new SkiaImageRenderer());

            // A single processor is shared by all import and export filters. Some receive it
            // through a lambda, some directly.
            FixedDrawingProcessor processor = new FixedDrawingProcessor();
            container.RegisterInstance<FixedDrawingProcessor>(typeof(IDrawingProcessor), processor);

            // Registered as a concrete List under the IList interface type. Native files are read
            // through the serializer, and SVG, VDX and VSDX through the shared processor.
            container.RegisterInstance<List<IFileOpenFilter<Document>>>(typeof(IList<IFileOpenFilter<Document>>), new List<IFileOpenFilter<Document>>() 
            { 
                new NativeFileOpenFilter(ss), 
                new SvgFileOpenFilter(() => processor), 
                new VdxFileOpenFilter(() => processor), 
                new VsdxFileOpenFilter(() => processor) });
            container.RegisterInstance<List<IFileExportFilter>>(typeof(IList<IFileExportFilter>), new List<IFileExportFilter>() { 
                new PngExportFilter(renderer), 
                new JpegExportFilter(renderer), 
                new VectorPdfExportFilter(processor, renderer), 
                new VdxExportFilter(() => processor),
                new SvgExportFilter(() => processor, processor)});
            
            // The model is registered last, once every service it may resolve is in place.
            container.RegisterInstance<DesignerModel>(typeof(DesignerModel), MainModel);
        }

        /// <summary>
        /// Empty by default; it runs once, after all assemblies are registered.
        /// </summary>
        protected virtual void InitToolboxService(ToolboxService toolboxService)
        { }
        /// <summary>
        /// Returning false for an assembly keeps it out of the toolbox while it is still registered
        /// with the container and the serializer.
        /// </summary>
        protected virtual bool RegisterAllInToolBox()
        {
            return true;
        }
        protected virtual void InitFeatures(FeaturesService features)
        { }
        /// <summary>
        /// Base values for application-wide settings, keyed by name. An override that does not call
        /// base leaves all of these keys unset.
        /// </summary>
        protected virtual void InitConstants(ApplicationConstants constants)
        {
            constants["ApplicationName"] = "Grapholite";
            constants["ApplicationFullName"] = "Grapholite Diagrams";
            constants["WebSiteName"] = "diagramtool.example";
            constants["WebSiteUrl"] = "http://diagramtool.example";
            constants["WebSupportName"] = "diagramtool.example/contact";
            constants["WebSupportUrl"] = "http://diagramtool.example/contact";
            constants["PrivacyUrl"] = "http://diagramtool.example/privacy";
            constants["Copyright"] = "© 2010-2016 Example Software";
            constants["FileExtensionName"] = "Grapholite Diagram";
            constants["FileExtension"] = "grl";
            constants["ReturnToSelect"] = true;
            constants["ShowPanelsAtStart"] = true;
            constants["CreateLiveTiles"] = true;
            constants["PhoneMode"] = false;
            constants["MaxBitmapSize"] = 4096;
            constants["DefaultSkin"] = "Blue";
            constants["Licenses"] = new string[] { "Grapholite.Silverlight", "Grapholite.Desktop", "Grapholite.All", "Grapholite.AllWindows" };
        }
        /// <summary>
        /// Adds keyboard shortcut text to tooltip entries, each given by a group name, a key and
        /// the shortcut. It needs a LocalizationService from the caller, since nothing in this
        /// class calls it.
        /// </summary>
        public static void UpdateLocalization(LocalizationService ls)
        {
            // Print and Save go through CreateTooltip, while Open and New use AppendTooltip on
            // keys named "...Tooltip".
            ls.CreateTooltip("Designer", "Print", "Ctrl-P)");
            ls.CreateTooltip("Designer", "Save", "Ctrl-S)");

            ls.AppendTooltip("Designer", "OpenTooltip", "Ctrl-O");
            ls.AppendTooltip("Designer", "NewTooltip", "Ctrl-N");

            ls.CreateTooltip("Panels", "Stencils", "F6");
            ls.CreateTooltip("Panels", "Notes", "Ctrl-F5");
            ls.CreateTooltip("Panels", "ObjectTree", "F8");
            // IconFinder gets an empty shortcut string.
            ls.CreateTooltip("Panels", "IconFinder", "");
            ls.CreateTooltip("Panels", "Find", "Ctrl-F");

            ls.CreateTooltip("Menu", "Undo", "Ctrl-Z");
            ls.CreateTooltip("Menu", "Redo", "Ctrl-R");
            ls.CreateTooltip("Menu", "Cut", "Ctrl-X");
            ls.CreateTooltip("Menu", "Copy", "Ctrl-C");
            ls.CreateTooltip("Menu", "Paste", "Ctrl-V");
            ls.CreateTooltip("Menu", "Group", "Ctrl-G");
            ls.CreateTooltip("Menu", "Ungroup", "Ctrl-U");
            ls.CreateTooltip("Menu", "MoveForwards", "Ctrl+ ] ");
            ls.CreateTooltip("Menu", "MoveBackwards", "Ctrl+ [ ");
            ls.CreateTooltip("Menu", "MoveToFront", "Ctrl+Shift+ ] ");
            ls.CreateTooltip("Menu", "PutToBack", "Ctrl+Shift+ [ ");

            ls.CreateTooltip("ToolPanels", "SelectAll", "Ctrl-A");
            ls.CreateTooltip("Tools", "Select", "Ctrl-Shift-S");
            ls.CreateTooltip("Tools", "Text", "Ctrl-Shift-T");
            ls.CreateTooltip("Tools", "Connect", "Ctrl-Shift-C");
            ls.CreateTooltip("Tools", "FreeHand", "Ctrl-Shift-F");
            ls.CreateTooltip("Tools", "Shape", "Ctrl-Shift-H");
            ls.CreateTooltip("Tools", "Line", "Ctrl-Shift-L");
            ls.CreateTooltip("Tools", "Draw", "Ctrl-Shift-D");
            ls.CreateTooltip("Tools", "Rectangle", "Ctrl-Shift-R");
            ls.CreateTooltip("Tools", "Ellipse", "Ctrl-Shift-E");
            ls.CreateTooltip("Tools", "Pan", "Ctrl-Shift-P");
            ls.CreateTooltip("Tools", "Zoom", "Ctrl-Shift-Z");
            ls.CreateTooltip("Tools", "Eyedropper", "Ctrl-Shift-Y");
            ls.CreateTooltip("Tools", "CustomPort", "Ctrl-Shift-O");
        }
        /// <summary>
        /// Override to supply another gallery. It is called once, during Create.
        /// </summary>
        protected virtual IGalleryService CreateGalleryService()
        {
            return new GrapholiteGalleryService();
        }

        /// <summary>
        /// Each entry selects an assembly through a type it contains. The loop in Create processes
        /// them in this order, and an assembly named by two listed types is processed twice.
        /// </summary>
        private static Assembly[] asms = new Assembly[] 
        {
            typeof(Automated).GetTypeInfo().Assembly,
            typeof(IDrawingElement).GetTypeInfo().Assembly,
            typeof(Element).GetTypeInfo().Assembly,
            typeof(FlowChartProcess).GetTypeInfo().Assembly,
            typeof(Connector).GetTypeInfo().Assembly,
            typeof(IDesignTimeBehaviour).GetTypeInfo().Assembly,
            typeof(IAdornerUIProvider).GetTypeInfo().Assembly,
            typeof(IAutoConnectable).GetTypeInfo().Assembly,
            typeof(TextBlockBaseDesignTimeBehaviour).GetTypeInfo().Assembly,
            typeof(FlowChartPredefinedProcessAdornersProvider).GetTypeInfo().Assembly,
            typeof(NetworkToolboxBuilder).GetTypeInfo().Assembly,
            typeof(DesignerModelState).GetTypeInfo().Assembly,
            typeof(FloorPlanSvg).GetTypeInfo().Assembly,
            typeof(FloorPlanToolboxBuilderBase).GetTypeInfo().Assembly,
            typeof(VisioImporter).GetTypeInfo().Assembly,
        };
    }
}
