/*
 * Builds a dependency container of application services at construction, registers a fixed set of
 * assemblies with the container, serializer and toolbox, lets the caller add its own services, and
 * then creates the designer model from that container. The document methods all end the same way:
 * they wrap a document in a model, add it to the designer's list and make it the current document.
 * The documents come from a serialized package, from the caller, or from a generated sample.
 * Constants are filled through an overridable hook before they are registered, and a static helper
 * attaches shortcut tooltips to a localization service.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using Belrelio.Drawing;
using Belrelio.Drawing.Skia;
using Belrelio.Drawing.UI;
using Belrelio.Diagrams.UI;
using Belrelio.Diagrams;
using Belrelio.SaaS;
using Belrelio.Diagrams.Icons;

namespace Belrelio.Diagrams 
{
  public class AppWorkspace
  {
    /// <summary>
    /// Each of these assemblies is registered, in this order, with the container, the serializer
    /// and the toolbox by the constructor's loop.
    /// </summary>
    private static Assembly[] asms = new Assembly[] {                                     
                                      typeof(Automated).Assembly,
                                      typeof(IDrawingElement).Assembly,
                                      typeof(Element).Assembly,                                      
                                      typeof(DocumentModelState).Assembly,
                                      typeof(DocumentModel).Assembly,
                                      typeof(IconsToolboxBuilderBase).Assembly
                                  };

    /// <summary>
    /// A null registerServices skips the caller's registration step; everything else is registered
    /// the same way either way.
    /// </summary>
    public AppWorkspace(Action<Container> registerServices = null)
    {
      // Current is static and shared, so each new workspace replaces the instance that every later
      // reader of Current sees.
      LocalizationService.Current = new LocalizationService();
      Container c = new Container();
      c.RegisterInstance<LocalizationService>(typeof(LocalizationService), LocalizationService.Current);

      // RegisterInstance returns the instance it registered, so the serializer is kept here for
      // the assembly loop and for the native open filter.
      SerializationService serializer = c.RegisterInstance<SerializationService>(typeof(SerializationService), new SerializationService("Grapholite", "2.0", "0.0"));

      ToolboxService toolbox = new ToolboxService();
      c.RegisterInstance<ToolboxService>(typeof(ToolboxService), toolbox);

      c.RegisterInstance<XamlImageLoaderService>(typeof(IImageLoaderService), new XamlImageLoaderService("Belrelio.Diagrams.Icons/Images/", typeof(CiscoToolboxBuilder).Assembly));
      c.RegisterInstance<UserService>(typeof(IUserService), new UserService("Grapholite Universal", "Grapholite Universal"));
      c.RegisterInstance<UserModel>(typeof(UserModel), new UserModel(c));

      // Every listed assembly goes to all three registries, so their types are known to the
      // container, to package reading and to the toolbox alike.
      foreach (Assembly asm in asms)
      {
        c.Register(asm);
        serializer.Register(asm);
        toolbox.Register(asm);
      }

      FeaturesService f = new FeaturesService();
      c.RegisterInstance<FeaturesService>(typeof(IFeaturesService), f);
      ApplicationConstants constants = new ApplicationConstants();
      // Because this virtual call runs inside the base constructor, an override runs before any
      // derived constructor body and must not depend on fields set there.
      InitConstants(constants);
      c.RegisterInstance<ApplicationConstants>(typeof(IApplicationConstants), constants);
      c.RegisterInstance<FontListProvider>(typeof(IFontListProvider), new FontListProvider());
      c.RegisterInstance<HyperlinkExecutor>(typeof(IHyperlinkExecutor), new HyperlinkExecutor());
      SkiaImageRenderer imageRenderer = c.RegisterInstance<SkiaImageRenderer>(typeof(IImageRenderer), new SkiaImageRenderer());

      SkiaDrawingContext processor = new SkiaDrawingContext(StringMeasureMode.SkiaText);
      c.RegisterInstance<SkiaDrawingContext>(typeof(IDrawingProcessor), processor);

      // The SVG open filter gets this delegate rather than the context itself; on each call it
      // returns the same drawing context that is registered as IDrawingProcessor.
      ITextMeasure GetTextMeasure()
      {
        return processor;
      }

      c.RegisterInstance<List<IFileOpenFilter<Document>>>(typeof(IList<IFileOpenFilter<Document>>), new List<IFileOpenFilter<Document>>
      {
        new NativeFileOpenFilter(serializer), 
        new SvgFileOpenFilter(GetTextMeasure)
      });
      // All four export filters share the single image renderer registered above as
      // IImageRenderer.
      c.RegisterInstance<List<IFileExportFilter>>(typeof(IList<IFileExportFilter>), new List<IFileExportFilter>
      {  
        new PngExportFilter(imageRenderer),
        new JpegExportFilter(imageRenderer),                         
        new PdfSkiaExportFilter(imageRenderer),
        new SvgSkiaExportFilter(imageRenderer)
      });
      c.RegisterInstance<IGalleryService>(new GrapholiteGalleryService());
      // The designer model is built from the filled container, so every registration it depends on
      // must come before this line.
      // The front end registers its own services (files, dialogs, licence) here.
      registerServices?.Invoke(c);
      MainModel = new DesignerModel(c); 
      // The fill picker is the designer's own view-state model, so it can only be registered after
      // the designer exists and is not in the container while DesignerModel is being constructed.
      c.RegisterInstance<IFillPickerUI>(MainModel.AppViewStateModel);
      Container = c;
    }

    public DesignerModel MainModel { get; }
    public Container Container { get; }

    /// <summary>
    /// Opens the file read-only while still letting others read it; the stream is disposed when
    /// reading ends. A package that does not hold a Document fails at the cast.
    /// </summary>
    public DocumentModel LoadDoc(string path)
    {
      var ser = MainModel.Container.Resolve<SerializationService>();
      using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        var doc = (Document)ser.ReadFromPackage(fs);
        DocumentModel documentModel = new DocumentModel(MainModel.Container, doc, "");
        MainModel.DocumentModels.Add(documentModel);
        MainModel.DocumentModel = documentModel;
        return documentModel;
      }
    }

    /// <summary>
    /// The caller's stream is read from its current position and is left open for the caller to
    /// dispose.
    /// </summary>
    public DocumentModel LoadDoc(Stream stream)
    {
      var ser = MainModel.Container.Resolve<SerializationService>();
      var doc = (Document)ser.ReadFromPackage(stream);
      DocumentModel documentModel = new DocumentModel(MainModel.Container, doc, "");
      MainModel.DocumentModels.Add(documentModel);
      MainModel.DocumentModel = documentModel;
      return documentModel;
    }

    /// <summary>
    /// Applies the same wiring as the loaders to a document that the caller has already built.
    /// </summary>
    public DocumentModel InitDoc(Document doc)
    {
      DocumentModel documentModel = new DocumentModel(MainModel.Container, doc, "");
      MainModel.DocumentModels.Add(documentModel);
      MainModel.DocumentModel = documentModel;
      return documentModel;
    }

    public DocumentModel CreateDoc()
    {
      var doc = Generate();
      DocumentModel documentModel = new DocumentModel(MainModel.Container, doc, "");
      MainModel.DocumentModels.Add(documentModel);
      MainModel.DocumentModel = documentModel;
      return documentModel;
    }

    /// <summary>
    /// Generates a sample flowchart with one gridded, snapping page (5-degree angle steps) and two
    /// 100-by-100 shapes. The rectangle spans 100 to 200 on each axis, so the decision shape at
    /// (200, 200) starts at its opposite corner.
    /// </summary>
    public static Document Generate()
    {
      Document doc = new Document
      {
        DocumentType = new FlowCharts.FlowChartDocumentType()
      };

      doc.Pages.Add(new Page { DynamicGrid = true, ShowGrid = true, SnapToGrid = true, SnapAngle = 5, PaperSize = PaperSize.A4, CanGrow = true, LayoutAutoUpdate = false});
      var page = doc.Pages[0];

      page.Elements.Add(new RectangleBlock
      {
        Location = new Vector2D(100, 100),
        Size = new Vector2D(100, 100),
        Fill = FillPattern.Green,
        Stroke = FillPattern.Blue
      });

      page.Elements.Add(new FlowCharts.FlowChartDecision
      {
        Location = new Vector2D(200, 200),
        Size = new Vector2D(100, 100),
        Fill = FillPattern.Yellow,
        StrokePattern = LinePattern.DashDotDot,
        Stroke = FillPattern.Black
      });

      return doc;
    }

    protected virtual void InitConstants(ApplicationConstants constants)
    {
      constants["ApplicationName"] = "Grapholite";
      constants["ApplicationFullName"] = "Grapholite™";
      constants["WebSiteName"] = "diagram-editor.example";
      constants["WebSiteUrl"] = "http://diagram-editor.example";
      constants["WebSupportName"] = "diagram-editor.example/contact";
      constants["WebSupportUrl"] = "http://diagram-editor.example/contact";
      constants["PrivacyUrl"] = "http://diagram-editor.example/privacy";
      constants["Copyright"] = $"© 2010-{DateTime.Now.Year} Belrelio";
      constants["FileExtensionName"] = "Grapholite Diagram";
      constants["FileExtension"] = "grl";
      constants["ReturnToSelect"] = true;
      constants["ShowPanelsAtStart"] = true;
      constants["CreateLiveTiles"] = true;
      constants["PhoneMode"] = false;
      constants["MaxBitmapSize"] = 30000;
      constants["DefaultSkin"] = "Slate";
      constants["Licenses"] = new[] { "Grapholite.Windows8", "Grapholite.All", "Grapholite.AllWindows" };
    }

    /// <summary>
    /// The constructor does not call this; the caller passes in the service to update. Entries are
    /// keyed by section and command, and two of them use AppendTooltip on keys that end in
    /// "Tooltip".
    /// </summary>
    public static void FixLocalization(LocalizationService ls)
    {
      ls.CreateTooltip("Designer", "Print", "Ctrl-P)");
      ls.CreateTooltip("Designer", "Save", "Ctrl-S)");
      ls.AppendTooltip("Designer", "OpenTooltip", "Ctrl-O");
      ls.AppendTooltip("Designer", "NewTooltip", "Ctrl-N");
      ls.CreateTooltip("Panels", "Show", "F3");
      ls.CreateTooltip("Panels", "Hide", "F3");
      ls.CreateTooltip("Panels", "Arrange", "F4");
      ls.CreateTooltip("Panels", "Properties", "F5");
      ls.CreateTooltip("Panels", "Stencils", "F6");
      ls.CreateTooltip("Panels", "PageProperties", "F7");
      ls.CreateTooltip("Panels", "ObjectTree", "F8");
      ls.CreateTooltip("Panels", "Styles", "F9");
      ls.CreateTooltip("Panels", "Notes", "Ctrl-F5");
      ls.CreateTooltip("Panels", "IconFinder", "");
      ls.CreateTooltip("Panels", "Find", "Ctrl-F");
      ls.CreateTooltip("Menu", "Undo", "Ctrl-Z");
      ls.CreateTooltip("Menu", "Redo", "Ctrl-R");
      ls.CreateTooltip("Menu", "Cut", "Ctrl-X");
      ls.CreateTooltip("Menu", "Copy", "Ctrl-C");
      ls.CreateTooltip("Menu", "Paste", "Ctrl-V");
      ls.CreateTooltip("Menu", "PasteInPlace", "");
      ls.CreateTooltip("Menu", "PasteFormat", "");
      ls.CreateTooltip("Menu", "Group", "Ctrl-G");
      ls.CreateTooltip("Menu", "Ungroup", "Ctrl-U");
      ls.CreateTooltip("Menu", "MoveForwards", "Ctrl+ ] ");
      ls.CreateTooltip("Menu", "MoveBackwards", "Ctrl+ [ ");
      ls.CreateTooltip("Menu", "MoveToFront", "Ctrl+Shift+ ] ");
      ls.CreateTooltip("Menu", "PutToBack", "Ctrl+Shift+ [ ");
      ls.CreateTooltip("ToolPanels", "SelectAll", "Ctrl-A");
      ls.CreateTooltip("Tools", "Manipulate", "Ctrl-Shift-M");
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
  }
}
