/*
 * Builds the designer model: a container is filled with localisation, serialisation and
 * Blazor-side service implementations, and the element assemblies are registered. The load, init
 * and create methods then wrap a document in a DocumentModel, append it to the model's list and
 * make it the active document.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using Belrelio.Diagrams.FlowCharts;

namespace Belrelio.Drawing.Blazor
{
    public class DemoEnvironment
    {
        /// <summary>
        /// These assemblies are registered both in the container and in the serialisation service,
        /// so their types can be resolved and read from packages.
        /// </summary>
        static Assembly[] asms = new Assembly[] { typeof(Automated).Assembly, typeof(IDrawingElement).Assembly, typeof(Element).Assembly,typeof(DocumentModelState).Assembly, typeof(DocumentModel).Assembly};

        public DemoEnvironment()
        {
            Create();
        }

        public DesignerModel MainModel { get; private set; }

        void Create()
        {
            // The static Current instance is set before anything else, and the container is then
            // given that same object.
            LocalizationService.Current = new LocalizationService();
            var con = new Container();
            con.RegisterInstance(typeof(LocalizationService), LocalizationService.Current);
            var serializationService = con.RegisterInstance(typeof(SerializationService), new SerializationService("Grapholite", "2.0", "0.0"));
            con.RegisterInstance(typeof(IClipboardProvider), new BlazorClipboardProvider());
            con.RegisterInstance(typeof(IRichTextEditorExecutor), new FakeTextEditorProvider());
            con.RegisterInstance(typeof(ISmartTagExecutor), new FakeSmartTagsProvider());
            con.RegisterInstance(typeof(IFileSystemProvider), new BlazorFileSystemProvider());
            con.RegisterInstance(typeof(IMessageDialog), new BlazorMessageDialog());
            con.RegisterInstance(typeof(ILicenseProvider), new BlazorLicenseProvider());
            // Only the native package format can be opened; the export filter list starts empty.
            con.RegisterInstance(typeof(IList<IFileOpenFilter<Document>>), new List<IFileOpenFilter<Document>> { new NativeFileOpenFilter(serializationService) });
            con.RegisterInstance(typeof(IList<IFileExportFilter>), new List<IFileExportFilter>());

            // Each assembly must be registered in both places; missing one here leaves its types
            // unresolvable or unreadable.
            foreach (var asm in asms)
            {
                con.Register(asm);
                serializationService.Register(asm);
            }
            var featuresService = new FeaturesService();
            con.RegisterInstance(typeof(IFeaturesService), featuresService);
            var appConstants = new ApplicationConstants();
            con.RegisterInstance(typeof(IApplicationConstants), appConstants);

            MainModel = new DesignerModel(con);
        }

        /// <summary>
        /// The file is opened read-only with FileShare.Read, so other readers are allowed. It is
        /// closed once parsing ends. The cast throws if the package root is not a Document.
        /// </summary>
        public DocumentModel LoadDoc(string path)
        {
            var serializationService = MainModel.Container.Resolve<SerializationService>();

            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var doc = (Document)serializationService.ReadFromPackage(fs);
                var ret = new DocumentModel(MainModel.Container, doc, "");
                MainModel.DocumentModels.Add(ret);
                MainModel.DocumentModel = ret;
                return ret;
            }
        }

        /// <summary>
        /// The stream is not disposed here, so it stays owned by the caller.
        /// </summary>
        public DocumentModel LoadDoc(Stream stream)
        {
            var serializationService = MainModel.Container.Resolve<SerializationService>();

            var doc = (Document)serializationService.ReadFromPackage(stream);
            var ret = new DocumentModel(MainModel.Container, doc, "");
            MainModel.DocumentModels.Add(ret);
            MainModel.DocumentModel = ret;
            return ret;
        }

        public DocumentModel InitDoc(Document doc)
        {
            var ret = new DocumentModel(MainModel.Container, doc, "");
            MainModel.DocumentModels.Add(ret);
            MainModel.DocumentModel = ret;
            return ret;
        }

        public DocumentModel CreateDoc()
        {
            var ret = new DocumentModel(MainModel.Container, Generate(), "");
            MainModel.DocumentModels.Add(ret);
            MainModel.DocumentModel = ret;
            return ret;
        }

        /// <summary>
        /// Produces a one-page A4 flowchart with grid and snapping on. It holds a green 100x100
        /// rectangle at (100,100) and a yellow dash-dot-dot decision shape at (200,200).
        /// </summary>
        public static Document Generate()
        {
            Document document = new Document() { DocumentType = new Belrelio.Diagrams.FlowCharts.FlowChartDocumentType() };
            document.Pages.Add(new Page() { DynamicGrid=true, ShowGrid = true, SnapToGrid = true, SnapAngle = 5, PaperSize = PaperSize.A4, CanGrow = true, LayoutAutoUpdate=false});
            Page page = document.Pages[0];
            page.Elements.Add(new RectangleBlock() { Location = new Vector2D(100, 100), Size = new Vector2D(100, 100), Fill = FillPattern.Green, Stroke = FillPattern.Blue });
            page.Elements.Add(new FlowChartDecision() { Location = new Vector2D(200, 200), Size = new Vector2D(100, 100), Fill = FillPattern.Yellow, StrokePattern = LinePattern.DashDotDot, Stroke = FillPattern.Black });
            return document;
        }
    }
}
