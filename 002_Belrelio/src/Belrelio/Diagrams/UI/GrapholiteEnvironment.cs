/*
 * Builds the application's service container and then the main DesignerModel on top of it. The
 * constructor stores the DesignerForm and calls Create. Under a static lock, Create loads
 * localization, registers service instances (dialogs, serialization, toolbox, image loading,
 * editors, licensing, open and export filters, gallery), scans a fixed set of assemblies into the
 * container, serializer and toolbox, and finally constructs MainModel from the filled container.
 * Subclasses tailor the result through virtual hooks for constants, features, toolbox setup,
 * toolbox scanning and the gallery service. Several registered services capture the same
 * DesignerForm, so it must be assigned before Create runs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Belrelio.Drawing.UI;
using Belrelio.Diagrams.UI.Helpers;
using Belrelio.Diagrams.UI.WebService;

using IPath = Belrelio.Drawing.IDrawingElement;
using Belrelio.Drawing.Connections;
using Belrelio.Core;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.SaaS;
using Belrelio.Diagrams.Visio;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.FlowCharts.Design;
using Belrelio.Diagrams.FloorPlans;
using Belrelio.Diagrams.Icons;

namespace Belrelio.Diagrams.UI
{
  /// <summary>
  /// Инициализирует среду.
  /// </summary>
  public class GrapholiteEnvironment
  {
    /// <summary>
    /// Static, so the lock in Create serializes construction across every environment instance, not
    /// just within one. The guarded setup also writes process-wide state such as
    /// LocalizationService.Current, FileAdapter.Icons and CustomFonts.Names.
    /// </summary>
    static object syncObject = new object();
    public GrapholiteEnvironment(DesignerForm designerForm)
    {
      // Assigned before Create because the smart tag, text editor and hyperlink services built
      // there take this form.
      DesignerForm = designerForm;
      Create();
    }

    /// <summary>
    /// Формы.
    /// </summary>
    public DesignerForm DesignerForm { get; private set; }

    /// <summary>
    /// Моделька.
    /// </summary>
    public DesignerModel MainModel { get; private set; }

    /// <summary>
    /// English is always loaded first. For a culture whose two-letter code is ru, es, fr, it or de,
    /// the matching resource is then loaded into the same service; for a German culture the service
    /// receives English.xml and then German.xml. Any other code leaves English alone.
    /// </summary>
    void InitLocalization()
    {
      var loc = new LocalizationService();

      // A culture such as de-DE yields "de", so regional variants share one language file.
      var name = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

      var localization = "";

      switch (name)
      {
        case "ru":
          localization = "Russian";
          break;
        case "es":
          localization = "Spanish";
          break;
        case "fr":
          localization = "French";
          break;
        case "it":
          localization = "Italian";
          break;
        case "de":
          localization = "German";
          break;
      }

      using (var s = typeof(GrapholiteEnvironment).Assembly.GetManifestResourceStream("Belrelio.Diagrams.UI.Localization.English.xml"))
        loc.Load(s, false);

      // Still empty only when the language is not one of the five cases above.
      if (localization != "")
      {
        using (var s = typeof(GrapholiteEnvironment).Assembly.GetManifestResourceStream("Belrelio.Diagrams.UI.Localization." + localization + ".xml"))
          loc.Load(s, false);
      }

      // Published after both loads, so the global is never set to a partly loaded service.
      LocalizationService.Current = loc;
    }

    /// <summary>
    /// Each entry picks an assembly through a type it contains, so this is really a list of
    /// assemblies to scan, not of types.
    /// </summary>
    static Assembly[] asms = new Assembly[]{typeof(Automated).GetTypeInfo().Assembly,
                                            typeof(IDrawingElement).GetTypeInfo().Assembly,
                                            typeof(Element).GetTypeInfo().Assembly,
                                            typeof(FlowChartProcess).GetTypeInfo().Assembly,                                            
                                            typeof(Connector).GetTypeInfo().Assembly,
                                            typeof(IDesignTimeBehaviour).GetTypeInfo().Assembly,                                            
                                            typeof(IAutoConnectable).GetTypeInfo().Assembly,
                                            typeof(TextBlockBaseDesignTimeBehaviour).GetTypeInfo().Assembly,                                            
                                            typeof(FlowChartPredefinedProcessAdornersProvider).GetTypeInfo().Assembly,                                            
                                            typeof(NetworkToolboxBuilder).GetTypeInfo().Assembly,
                                            typeof(DesignerModelState).GetTypeInfo().Assembly,
                                            typeof(FloorPlanSvg).GetTypeInfo().Assembly,                                            
                                            typeof(FloorPlanToolboxBuilderBase).GetTypeInfo().Assembly,
                                            typeof(VdxDrawingContext).GetTypeInfo().Assembly
                                           };

    void Create()
    {
      lock (syncObject)
      {
        // Runs first so LocalizationService.Current is set before any service below is
        // constructed.
        InitLocalization();

        var container = new Container();
        container.RegisterInstance<IProgressDialog>(typeof(IProgressDialog), new Belrelio.Diagrams.UI.ProgressDialog());

        // RegisterInstance returns the instance it registered. It is kept here because the native
        // open filter and the assembly loop further down both need it.
        var serializationService = container.RegisterInstance<SerializationService>(typeof(SerializationService), new SerializationService());
        
        var toolboxService = new ToolboxService();
        // The default theme is set before the toolbox is registered and before any assembly is
        // scanned into it.
        toolboxService.DefaultTheme = ThemeBuilder.BuildDefaultTheme();
        container.RegisterInstance<ToolboxService>(typeof(ToolboxService), toolboxService);
        container.RegisterInstance<AndroidImageLoaderService>(typeof(IImageLoaderService), new AndroidImageLoaderService("Belrelio.Diagrams.Icons.Images"));
        var processor = container.RegisterInstance<DrawingProcessor>(typeof(IDrawingProcessor), new DrawingProcessor());
        container.RegisterInstance<ISmartTagExecutor>(typeof(ISmartTagExecutor), new SmartTagExecutor(this.DesignerForm));
        container.RegisterInstance<ITextEditorExecutor>(typeof(ITextEditorExecutor), new TextEditorExecutor(this.DesignerForm));
        container.RegisterInstance<IRichTextEditorExecutor>(typeof(IRichTextEditorExecutor), new RichTextEditorExecutor());
        container.RegisterInstance<ClipboardProvider>(typeof(IClipboardProvider), new ClipboardProvider());
        // UserServiceService and LicenseProvider receive the container itself while it is still
        // being filled.
        container.RegisterInstance<UserServiceService>(typeof(IUserService), new UserServiceService(container));
        container.RegisterInstance<AnalyticsService>(typeof(IAnalyticsService), AnalyticsService.Current);
        container.RegisterInstance<LicenseProvider>(typeof(ILicenseProvider), new LicenseProvider(container));
        container.RegisterInstance<DesignerUIService>(typeof(IDesignerUIService), new DesignerUIService());
        container.RegisterInstance<UINavigationService>(typeof(IUINavigationService), new UINavigationService());
        
        container.RegisterInstance<UserModel>(typeof(UserModel), new UserModel(container));

        var constants = new ApplicationConstants();
        // The virtual InitConstants fills the constants before they are registered. MessageDialog
        // on the next line casts ApplicationFullName to string, so an override must keep that key
        // as a string.
        InitConstants(constants);
        container.RegisterInstance<ApplicationConstants>(typeof(IApplicationConstants), constants);

        container.RegisterInstance<MessageDialog>(typeof(IMessageDialog), new MessageDialog((string)constants["ApplicationFullName"]));
        container.RegisterInstance<FileSystemProvider>(typeof(IFileSystemProvider), new FileSystemProvider(container));
        // Only the native filter uses the serializer. The SVG and Visio filters take
        // CreateTextMeasure as a factory method rather than a ready measure.
        container.RegisterInstance<List<IFileOpenFilter<Document>>>(typeof(IList<IFileOpenFilter<Document>>), new List<IFileOpenFilter<Document>>
            {
              new NativeFileOpenFilter(serializationService),
              new SvgFileOpenFilter(CreateTextMeasure),
              new VdxFileOpenFilter(CreateTextMeasure),
              new VsdxFileOpenFilter(CreateTextMeasure)
            });

        // One renderer instance is shared by the PNG, JPEG and PDF exporters.
        var renderer = container.RegisterInstance<ImageRenderer>(typeof(IImageRenderer), new ImageRenderer());
        container.RegisterInstance<List<IFileExportFilter>>(typeof(IList<IFileExportFilter>), new List<IFileExportFilter>
            {
              new PngExportFilter(renderer),
              new JpegExportFilter(renderer),
              new PdfExportFilter(renderer),
              new VdxExportFilter(CreateTextMeasure),
              new SvgExportFilter(CreateTextMeasure, processor)
            });

        // Goes through the virtual factory so a subclass can supply another gallery.
        container.RegisterInstance<IGalleryService>(typeof(IGalleryService), CreateGalleryService());

        // Runs after all instances are registered, so scanning the assemblies happens with those
        // instances already in the container.
        // Several of these types share one assembly in the newest engine; each assembly is registered once.
        foreach (var asm in asms.Distinct())
        {
          container.Register(asm);
          serializationService.Register(asm);
          // When an override returns false, each assembly still reaches the container and the
          // serializer, but the toolbox gets nothing from it.
          if (RegisterAllInToolBox())
            toolboxService.Register(asm);
        }

        // Called after the scan, so an override sees the toolbox with any scanned types already in
        // it.
        InitToolboxService(toolboxService);

        var features = new FeaturesService();
        // Features are adjusted by the virtual hook before the service is registered.
        InitFeatures(features);
        container.RegisterInstance<FeaturesService>(typeof(IFeaturesService), features);
        RegisterForBinding();
        RegisterFileIcons();

        container.RegisterInstance<UrlNavigateService>(typeof(IHyperlinkExecutor), new UrlNavigateService(this.DesignerForm));

        // Maps the "#Symbols" font name in a static, process-wide dictionary.
        Belrelio.Core.CustomFonts.Names["#Symbols"] = "grapholiteicons";

        // Created last, once every instance and scanned assembly is in the container it receives.
        MainModel = new DesignerModel(container);
      }
    }
    
    /// <summary>
    /// Builds a DrawingContext over a null canvas. Filters call this factory to obtain a text
    /// measure when they need one.
    /// </summary>
    static ITextMeasure CreateTextMeasure()
    {
      return new DrawingContext((Android.Graphics.Canvas)null);
    }

    /// <summary>
    /// Empty by default. It runs after the assembly scan and before features and MainModel are set
    /// up.
    /// </summary>
    protected virtual void InitToolboxService(ToolboxService toolboxService)
    {

    }

    /// <summary>
    /// Returning false keeps scanned assemblies out of the toolbox, leaving InitToolboxService to
    /// fill it.
    /// </summary>
    protected virtual bool RegisterAllInToolBox()
    {
      return true;
    }

    /// <summary>
    /// Keys are extensions without the leading dot. png, jpg and svg share one image icon, and vdx
    /// and vsdx share the Visio icon.
    /// </summary>
    void RegisterFileIcons()
    {
      FileAdapter.Icons["grl"] = Resource.Drawable.GrapholiteFile;
      FileAdapter.Icons["png"] = Resource.Drawable.ImageFile;
      FileAdapter.Icons["jpg"] = Resource.Drawable.ImageFile;
      FileAdapter.Icons["svg"] = Resource.Drawable.ImageFile;
      FileAdapter.Icons["vdx"] = Resource.Drawable.VisioFile;
      FileAdapter.Icons["vsdx"] = Resource.Drawable.VisioFile;
      FileAdapter.Icons["pdf"] = Resource.Drawable.Pdf;
    }

    /// <summary>
    /// Registers the assemblies holding these widget types with ActivityBase for binding. Two of
    /// these types may live in the same assembly.
    /// </summary>
    void RegisterForBinding()
    {
      ActivityBase.RegisterBindingAssembly(typeof(Android.Widget.BFrameLayout).Assembly);
      ActivityBase.RegisterBindingAssembly(typeof(Android.Widget.FillButton).Assembly);
      ActivityBase.RegisterBindingAssembly(typeof(Android.Widget.DiagramView).Assembly);
      ActivityBase.RegisterBindingAssembly(typeof(Android.Widget.AllColorPanelView).Assembly);
    }

    /// <summary>
    /// An override that skips calling base leaves out this DisableFeature call.
    /// </summary>
    protected virtual void InitFeatures(FeaturesService features)
    {
      features.DisableFeature("ToolboxCustomization");
    }


    /// <summary>
    /// Values mix strings, booleans and a string array under string keys, so each reader must cast
    /// to the stored type, as Create does with ApplicationFullName.
    /// </summary>
    protected virtual void InitConstants(ApplicationConstants constants)
    {
      constants["ApplicationName"] = "Grapholite";
      constants["ApplicationFullName"] = "Grapholite Diagrams";
      constants["Platform"] = "Android";
      constants["WebSiteName"] = "diagrams.example";
      constants["WebSiteUrl"] = "http://diagrams.example";
      constants["WebSupportName"] = "diagrams.example/contact";
      constants["WebSupportUrl"] = "http://diagrams.example/contact";
      constants["PrivacyUrl"] = "http://diagrams.example/privacy";
      constants["Copyright"] = "© 2014, 2015, 2016 Belrelio";
      constants["FileExtensionName"] = "Grapholite Diagrams";
      constants["FileExtension"] = ".grl";
      constants["ReturnToSelect"] = true;
      constants["ShowPanelsAtStart"] = true;
      constants["ToolboxFirstPage"] = "FlowCharts";
      constants["ShowGallery"] = true;
      constants["ShowConnectionGroup"] = true;
      constants["ShowStylePicker"] = true;
      constants["RootFolder"] = "Grapholite Diagrams";

      constants["Licenses"] = new string[]{"Belrelio.Pro",
                                           "Belrelio.All"};
      constants["Licensed"] = false;
      constants["BillingKey"] = "<BILLING_PUBLIC_KEY>";
      constants["ShowTrial"] = false;
      // DesignerForm and ExportForm read these on every save and export; the demo overrides them.
      constants["CanSave"] = true;
      constants["CanExport"] = true;
      constants["ShowBuyProDialog"] = false;
      constants["ShowWaitDialog"] = true;
      constants["ProductSku"] = "diagrams_pro";
    }

    /// <summary>
    /// Default gallery, used unless a subclass overrides this factory.
    /// </summary>
    protected virtual IGalleryService CreateGalleryService()
    {
      return new GrapholiteGalleryService();
    }
  }
  }
