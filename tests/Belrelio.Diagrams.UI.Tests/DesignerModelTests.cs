/*
 * Drives the designer's models directly, with no views. `StartDesigner` fills a container with the
 * same kinds of services a program registers, but the file system, dialogs and clipboard are
 * in-memory classes that each test can inspect. `OpenDocument` attaches a document without going
 * through the file model, and each test then works through named commands, the find and layer
 * models, export, saving and closing. Work that completes asynchronously is polled with `Until`,
 * which gives up quietly after about two seconds, so the assert that follows is what reports a
 * timeout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Skia;
using Belrelio.Drawing.UI;
using Belrelio.SaaS;
using Xunit;

namespace Belrelio.Diagrams.UI.Tests
{
    /// <summary>
    /// A file whose bytes stay in memory; its path also serves as its token, and `DisplayName`
    /// drops the extension.
    /// </summary>
    class MemoryFile : IFile
    {
        public MemoryFile(string path) { Path = path; }
        public byte[] Data { get; private set; }
        public string Path { get; }
        public string DisplayName => System.IO.Path.GetFileNameWithoutExtension(Path);
        public string FullName => System.IO.Path.GetFileName(Path);
        public string Extension => System.IO.Path.GetExtension(Path);
        public string Token => Path;
        /// <summary>
        /// A file that was created but never written reads as an empty stream.
        /// </summary>
        public Task<Stream> OpenStreamForReadAsync() => Task.FromResult<Stream>(new MemoryStream(Data ?? new byte[0]));
        public Task<Stream> OpenStreamForWriteAsync() => Task.FromResult<Stream>(new WriteStream(this));

        class WriteStream : MemoryStream
        {
            readonly MemoryFile file;
            public WriteStream(MemoryFile file) { this.file = file; }
            /// <summary>
            /// The bytes reach `Data` only when the writer is disposed, and each write replaces the
            /// whole content. Writers must therefore be closed (the tests use `using`) before the
            /// file is read back.
            /// </summary>
            protected override void Dispose(bool disposing) { file.Data = ToArray(); base.Dispose(disposing); }
        }
    }

    /// <summary>
    /// The local storage and the file dialogs of a program: files live in memory, a save dialog
    /// answers with the file named in it.
    /// </summary>
    class MemoryFileSystem : IFileSystemProvider
    {
        /// <summary>
        /// Keys are folder + "/" + name. A null folder concatenates as empty, so
        /// `CreateLocalFile("mine")` is stored under "/mine" and never under "Documents/".
        /// </summary>
        public Dictionary<string, MemoryFile> Files { get; } = new Dictionary<string, MemoryFile>();
        MemoryFile Get(string name, string folder) => Files.TryGetValue(folder + "/" + name, out var f) ? f : null;
        /// <summary>
        /// Replaces any existing entry with a new, empty file.
        /// </summary>
        MemoryFile Create(string name, string folder) => Files[folder + "/" + name] = new MemoryFile(folder + "/" + name);

        /// <summary>
        /// The open dialogs answer as if the user cancelled: null, or an empty list.
        /// </summary>
        public Task<IFile> ShowOpenDialog(string filters) => Task.FromResult<IFile>(null);
        public Task<IList<IFile>> ShowOpenMultipleDialog(string filters) => Task.FromResult<IList<IFile>>(new List<IFile>());
        /// <summary>
        /// The save dialog never asks; fileName "x" with extension "grl" returns a new
        /// "Documents/x.grl".
        /// </summary>
        public Task<IFile> ShowSaveDialog(string filters, string fileName, string extension, IFile suggestedFile = null) => Task.FromResult<IFile>(Create(fileName + "." + extension, "Documents"));
        public Task<IFile> GetLocalFile(string fileName, string folderName = null) => Task.FromResult<IFile>(Get(fileName, folderName));
        /// <summary>
        /// A prefix match on folder + "/", so nested keys under that folder are included too.
        /// </summary>
        public Task<IList<IFile>> GetLocalFiles(string folderName) => Task.FromResult<IList<IFile>>(Files.Where(p => p.Key.StartsWith(folderName + "/")).Select(p => (IFile)p.Value).ToList());
        public Task<IFile> CreateLocalFile(string fileName, string folderName = null) => Task.FromResult<IFile>(Create(fileName, folderName));
        /// <summary>
        /// Removing a key that is not there changes nothing.
        /// </summary>
        public Task DeleteLocalFile(string fileName, string folderName = null) { Files.Remove(folderName + "/" + fileName); return Task.CompletedTask; }
        public Task<IFile> GetResourceFile(string path) => Task.FromResult<IFile>(null);
        public Task<byte[]> CapturePicture() => Task.FromResult<byte[]>(null);
        public string AddMRUFile(IFile file) => file.Path;
        public Task<IFile> GetMRUFile(string token) => Task.FromResult<IFile>(null);
        public Task<IFile> SaveWithDialogHack(string filters, string fileName, string extension, byte[] data) => Task.FromResult<IFile>(null);
        /// <summary>
        /// Returns the file it was given and does not write the data into it.
        /// </summary>
        public Task<IFile> SaveHack(IFile file, byte[] data) => Task.FromResult(file);
    }

    /// <summary>
    /// Records every message shown or confirmed, in order, in `Messages`. Confirmation answers with
    /// `Confirm` (false until a test sets it), a prompt returns the value it was offered, and the
    /// show-UI calls do nothing.
    /// </summary>
    class Dialogs : IMessageDialog, IProgressDialog, IDesignerUIService
    {
        public List<string> Messages { get; } = new List<string>();
        public bool Confirm { get; set; }
        public Task ShowMessageAsync(string message) { Messages.Add(message); return Task.CompletedTask; }
        public Task ShowMessageAsync(string title, string message) { Messages.Add(message); return Task.CompletedTask; }
        public Task<bool> ConfirmAsync(string message) { Messages.Add(message); return Task.FromResult(Confirm); }
        public Task<string> PromtAsync(string header, string message, string value) => Task.FromResult(value);
        public void Show(string message = "") { }
        public void Hide() { }
        public void ShowDesignerUI() { }
        public void ShowNewDocumentUI() { }
        public Task ShowPrintUI() => Task.CompletedTask;
        public void ShowExportUI() { }
    }

    /// <summary>
    /// Export settings with defaults of scale 1 and 96 DPI; width, height and bounds start at zero
    /// until a test sets them.
    /// </summary>
    class ExportParameters : IFileExportParameters
    {
        public Rectangle2D ExportBounds { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public double Scale { get; set; } = 1;
        public int DPI { get; set; } = 96;
        public bool ExportGrid { get; set; }
        public bool TransparentBackground { get; set; }
    }

    public class DesignerModelTests
    {
        /// <summary>
        /// The assemblies scanned by the container, the serializer and the toolbox in
        /// `StartDesigner`.
        /// </summary>
        static readonly Assembly[] asms = new Assembly[] { typeof(Automated).Assembly, typeof(IDrawingElement).Assembly,
            typeof(Element).Assembly, typeof(DocumentModelState).Assembly, typeof(DocumentModel).Assembly };

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own dialogs and files.
        /// The same objects go into the container, which lets a test read what the designer did.
        /// </summary>
        readonly Dialogs dialogs = new Dialogs();
        readonly MemoryFileSystem files = new MemoryFileSystem();

        /// <summary>
        /// Fills the container as the desktop designer's AppWorkspace does, with in-memory stand-ins
        /// for its Avalonia services (dialogs, file system, clipboard).
        /// </summary>
        DesignerModel StartDesigner()
        {
            // The static current localization is replaced on every start, and tests read localized
            // texts through it.
            LocalizationService.Current = new LocalizationService();
            Container c = new Container();
            c.RegisterInstance<LocalizationService>(typeof(LocalizationService), LocalizationService.Current);
            SerializationService serializer = c.RegisterInstance<SerializationService>(typeof(SerializationService), new SerializationService());
            ToolboxService toolbox = c.RegisterInstance<ToolboxService>(typeof(ToolboxService), new ToolboxService());
            c.RegisterInstance<UserService>(typeof(IUserService), new UserService("Designer", "Designer"));
            c.RegisterInstance<UserModel>(typeof(UserModel), new UserModel(c));
            // Each assembly is registered with all three services, so types found by the container
            // can also be serialized and offered in the toolbox.
            foreach (Assembly asm in asms)
            {
                c.Register(asm);
                serializer.Register(asm);
                toolbox.Register(asm);
            }
            c.RegisterInstance<FeaturesService>(typeof(IFeaturesService), new FeaturesService());
            ApplicationConstants constants = new ApplicationConstants();
            constants["FileExtension"] = "grl";
            constants["FileExtensionName"] = "Diagram";
            c.RegisterInstance<ApplicationConstants>(typeof(IApplicationConstants), constants);
            SkiaImageRenderer renderer = c.RegisterInstance<SkiaImageRenderer>(typeof(IImageRenderer), new SkiaImageRenderer());
            // The only open filter is the native one, and export offers only PNG and JPEG.
            c.RegisterInstance<List<IFileOpenFilter<Document>>>(typeof(IList<IFileOpenFilter<Document>>), new List<IFileOpenFilter<Document>> { new NativeFileOpenFilter(serializer) });
            c.RegisterInstance<List<IFileExportFilter>>(typeof(IList<IFileExportFilter>), new List<IFileExportFilter> { new PngExportFilter(renderer), new JpegExportFilter(renderer) });
            c.RegisterInstance<GrapholiteGalleryService>(typeof(IGalleryService), new GrapholiteGalleryService());
            c.RegisterInstance<InternalClipboardProvider>(typeof(IClipboardProvider), new InternalClipboardProvider());
            c.RegisterInstance<MemoryFileSystem>(typeof(IFileSystemProvider), files);
            // One `Dialogs` object answers as message, progress and designer-UI service, so every
            // message lands in the same list.
            c.RegisterInstance<Dialogs>(typeof(IMessageDialog), dialogs);
            c.RegisterInstance<Dialogs>(typeof(IProgressDialog), dialogs);
            c.RegisterInstance<Dialogs>(typeof(IDesignerUIService), dialogs);
            // Registered last, after the user model and user service it is given the container
            // for.
            c.RegisterInstance<LicenseProvider>(typeof(ILicenseProvider), new LicenseProvider(c));
            return new DesignerModel(c);
        }

        /// <summary>
        /// Adds the model to the open documents before making it the active one, the same order in
        /// which a second document is opened in the closing test.
        /// </summary>
        static DocumentModel OpenDocument(DesignerModel designer, Document document)
        {
            DocumentModel model = new DocumentModel(designer.Container, document, "");
            designer.DocumentModels.Add(model);
            designer.DocumentModel = model;
            return model;
        }

        /// <summary>
        /// One A4 page holding a single 100×50 rectangle at (100, 100).
        /// </summary>
        static Document DocumentWithRectangle()
        {
            Document document = new Document();
            document.Pages.Add(new Page { PaperSize = PaperSize.A4 });
            document.Pages[0].Elements.Add(new RectangleBlock { Location = new Vector2D(100, 100), Size = new Vector2D(100, 50) });
            return document;
        }

        /// <summary>
        /// At most 100 checks 20 ms apart, about two seconds, and it returns whether or not the
        /// condition became true.
        /// </summary>
        static async Task Until(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                await Task.Delay(20);
        }

        [Fact]
        public void MakesANewDocument()
        {
            DesignerModel designer = StartDesigner();
            Assert.False(designer.IsDocumentActive);
            // Saving is disabled while no document is active.
            Assert.False(designer.AppModel.Commands["SaveCommand"].CanExecute(null));

            DocumentModel model = OpenDocument(designer, new Document());

            Assert.True(designer.IsDocumentActive);
            // A blank `Document` comes out with the default name, one page that is current, a
            // theme, and the select tool active.
            Assert.Equal("New diagram", model.DocumentName);
            Assert.Single(model.Document.Pages);
            Assert.Same(model.Document.Pages[0], model.Page);
            Assert.NotNull(model.Document.Theme);
            Assert.Same(model.SelectTool, model.Tool);
            Assert.False(model.IsDocumentModified);
            Assert.True(designer.AppModel.Commands["SaveCommand"].CanExecute(null));
        }

        [Fact]
        public void AShapeAddedByACommandIsUndoneAndRedone()
        {
            DesignerModel designer = StartDesigner();
            DocumentModel model = OpenDocument(designer, DocumentWithRectangle());
            // Duplicate works on the selection, so the rectangle is selected first.
            model.SelectionService.Select(model.Page.Elements[0], SelectionMode.Add);

            model.Commands["DuplicateCommand"].Execute(null);
            Assert.Equal(2, model.Page.Elements.Count);
            Assert.True(model.IsDocumentModified);
            // A modified document shows "*" after its name in the title.
            Assert.Equal("New diagram*", model.Title);

            model.Commands["Undo"].Execute(null);
            Assert.Single(model.Page.Elements);
            Assert.True(model.Commands["Redo"].CanExecute(null));
            model.Commands["Redo"].Execute(null);
            Assert.Equal(2, model.Page.Elements.Count);
        }

        [Fact]
        public async Task CopiesAndPastesThroughTheClipboard()
        {
            DesignerModel designer = StartDesigner();
            DocumentModel model = OpenDocument(designer, DocumentWithRectangle());
            Assert.False(model.Commands["Copy"].CanExecute(null));
            model.SelectionService.Select(model.Page.Elements[0], SelectionMode.Add);

            model.Commands["Copy"].Execute(null);
            // Copy completes asynchronously through the clipboard, so Paste is polled until it
            // becomes enabled.
            await Until(() => model.Commands["Paste"].CanExecute(null));
            Assert.True(model.Commands["Paste"].CanExecute(null));
            model.Commands["Paste"].Execute(null);
            await Until(() => model.Page.Elements.Count == 2);

            Assert.Equal(2, model.Page.Elements.Count);
            Assert.IsType<RectangleBlock>(model.Page.Elements[1]);
            // The pasted rectangle is a new element, not the same object added twice.
            Assert.NotSame(model.Page.Elements[0], model.Page.Elements[1]);
        }

        [Fact]
        public async Task ExportsAPageAsPng()
        {
            DesignerModel designer = StartDesigner();
            DocumentModel model = OpenDocument(designer, DocumentWithRectangle());
            // Exports the page's area from (0, 0) to (300, 200) into a 300×200 picture.
            var parameters = new ExportParameters { ExportBounds = new Rectangle2D(0, 0, 300, 200), Width = 300, Height = 200 };

            var stream = new MemoryStream();
            await designer.FileModel.ExportDocument(model.Document, model.Page, stream, DrawingExportFormat.Png, parameters);

            byte[] png = stream.ToArray();
            // Longer than the 8-byte PNG signature, so some image data follows it.
            Assert.True(png.Length > 8);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
        }

        [Fact]
        public async Task ExportsThroughTheExportDialogModel()
        {
            DesignerModel designer = StartDesigner();
            DocumentModel model = OpenDocument(designer, DocumentWithRectangle());
            ExportModel export = new ExportModel(designer.Container, designer);
            export.SelectedArea = export.Areas.Single(a => a.Value == ExportArea.Drawing);
            // The Drawing area is the rectangle's 100×50. At 192 DPI the size becomes 100 × 192 /
            // 96 = 200 by 50 × 2 = 100.
            Assert.Equal(100, export.Width);
            export.DPI = 192;
            Assert.Equal(200, export.Width);
            Assert.Equal(100, export.Height);

            var stream = new MemoryStream();
            // The export model itself is passed as the parameters, so its chosen format and DPI
            // apply.
            await designer.FileModel.ExportDocument(model.Document, model.Page, stream, export.ExportFormat.Value, export);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, stream.ToArray().Take(4).ToArray());
        }

        [Fact]
        public void TheCropToolDrawsWhenThePictureIsNoLongerSelected()
        {
            DesignerModel designer = StartDesigner();
            // The drawing processor that the desktop designer registers and the crop tool measures images with.
            SkiaDrawingContext processor = ((Container)designer.Container).RegisterInstance<SkiaDrawingContext>(typeof(IDrawingProcessor), new SkiaDrawingContext(StringMeasureMode.SkiaText));
            Document document = DocumentWithRectangle();
            document.Pages[0].Elements.Add(new PictureBlock { Location = new Vector2D(300, 100), Size = new Vector2D(80, 60) });
            DocumentModel model = OpenDocument(designer, document);
            model.SelectionService.Select(model.Page.Elements[1], SelectionMode.Add);

            // The picture's Crop smart tag, then Delete: the crop tool stays on with nothing selected.
            model.CropPicture();
            Assert.Same(model.CropImageTool, model.Tool);
            model.Commands["Delete"].Execute(null);
            Assert.Null(model.SelectionService.PrimarySelection);

            // The test passes when drawing the crop overlay with nothing selected does not throw.
            model.Tool.DrawOverlay(new VisualDrawingContext(processor));
        }

        [Fact]
        public void FindSelectsTheShapeWithTheText()
        {
            DesignerModel designer = StartDesigner();
            Document document = DocumentWithRectangle();
            ((RectangleBlock)document.Pages[0].Elements[0]).Text = "Order received";
            document.Pages[0].Elements.Add(new RectangleBlock { Text = "Shipped" });
            DocumentModel model = OpenDocument(designer, document);

            // "ORDER" matches "Order received" when case is ignored; "Shipped" does not match, so
            // there is exactly one result.
            model.FindModel.Text = "ORDER";
            model.FindModel.Find();
            Assert.Equal(1, model.FindModel.ResultCount);
            Assert.Same(document.Pages[0].Elements[0], model.SelectionService.PrimarySelection);

            // With case matching on, "ORDER" no longer matches "Order received".
            model.FindModel.MatchCase = true;
            model.FindModel.Find();
            Assert.False(model.FindModel.HasResults);
        }

        [Fact]
        public void FindWithAnInvalidPatternFindsNothing()
        {
            DesignerModel designer = StartDesigner();
            Document document = DocumentWithRectangle();
            ((RectangleBlock)document.Pages[0].Elements[0]).Text = "Check";
            DocumentModel model = OpenDocument(designer, document);

            model.FindModel.UseRegularExpressions = true;
            // "([" is not a valid pattern; `Find` must end with no results and no exception.
            model.FindModel.Text = "([";
            model.FindModel.Find();
            Assert.False(model.FindModel.HasResults);

            // The '.' in "Ch.ck" matches the 'e' of "Check".
            model.FindModel.Text = "Ch.ck";
            model.FindModel.Find();
            Assert.Same(document.Pages[0].Elements[0], model.FindModel.SelectedResult.Element);
        }

        [Fact]
        public void AddsAndRemovesALayerShownInTheLayersPane()
        {
            DesignerModel designer = StartDesigner();
            DocumentModel model = OpenDocument(designer, DocumentWithRectangle());
            // A new page has no layer, so removing one is disabled.
            Assert.False(model.LayerCommands.Commands["RemoveLayerCommand"].CanExecute(null));

            model.LayerCommands.Commands["AddLayerCommand"].Execute(null);
            // The new layer becomes current and gets an entry in the outline shown by the layers
            // pane.
            Layer layer = Assert.IsType<Layer>(model.Page.CurrentLayer);
            Assert.Contains(model.OutlineService.Outlines, o => o.DesignedElement == layer);

            model.LayerCommands.Commands["RemoveLayerCommand"].Execute(null);
            Assert.DoesNotContain(layer, model.Page.Elements.OfType<Layer>());
            Assert.Null(model.Page.CurrentLayer);
        }

        [Fact]
        public async Task SavingIsRefusedForATrialUserWithTheNotice()
        {
            DesignerModel designer = StartDesigner();
            DocumentModel model = OpenDocument(designer, DocumentWithRectangle());
            // Marked as modified so that the save command has something to save.
            model.IsDocumentModified = true;
            Assert.True(designer.Container.Resolve<UserModel>().IsTrial);

            designer.AppModel.Commands["SaveCommand"].Execute(model);
            await Until(() => dialogs.Messages.Count > 0);

            // The localized notice must be the only message. Nothing is written under
            // "Documents/", and the document stays modified with no file behind it.
            Assert.Equal(new[] { LocalizationService.Current["License_SaveDisabled"] }, dialogs.Messages);
            Assert.DoesNotContain(files.Files.Keys, k => k.StartsWith("Documents/"));
            Assert.True(model.IsDocumentModified);
            Assert.Null(model.FileSource);
        }

        [Fact]
        public void ACommandThatIsNotEnabledCannotRun()
        {
            DesignerModel designer = StartDesigner();
            DocumentModel model = OpenDocument(designer, DocumentWithRectangle());

            // A fresh document has no undo history, no selection to delete or group, and only one
            // page. An unknown name throws from the command table's indexer.
            Assert.False(model.Commands["UndoCommand"].CanExecute(null));
            Assert.False(model.Commands["Delete"].CanExecute(null));
            Assert.False(model.Commands["Group"].CanExecute(null));
            Assert.False(model.Commands["DeletePage"].CanExecute(null));
            Assert.Throws<KeyNotFoundException>(() => model.Commands["NoSuchCommand"]);
        }

        [Fact]
        public async Task SavingAUserCategoryThatFailedToLoadKeepsItsStoredItems()
        {
            DesignerModel designer = StartDesigner();
            SerializationService serializer = designer.Container.Resolve<SerializationService>();
            // Writes a serialized package into a local file; with no folder it lands under "/" +
            // name.
            async Task Store(string name, object value)
            {
                using (Stream stream = await (await files.CreateLocalFile(name)).OpenStreamForWriteAsync())
                    serializer.WriteToPackage(value, stream);
            }
            // The user toolbox header names a category "mine" whose items come from the local file
            // "mine".
            ToolboxGroup headers = new ToolboxGroup();
            headers.Items.Add(new ToolboxCategory("mine", "Mine") { Source = "mine" });
            await Store("custom_toolbox", headers);
            // A single zero byte, which the later load cannot read as a package.
            using (Stream stream = await (await files.CreateLocalFile("mine")).OpenStreamForWriteAsync())
                stream.WriteByte(0);

            // The package cannot be read when the category is first shown.
            ToolboxModel toolbox = designer.ToolboxModel;
            // Waits for the toolbox to finish its first load before switching groups.
            await Until(() => toolbox.Items != null && !toolbox.IsBusy);
            // Showing the user group tries to load "mine", fails, and shows exactly one message.
            toolbox.CurrentGroup = toolbox.UserDefinedGroup;
            await Until(() => dialogs.Messages.Count > 0 && !toolbox.IsBusy);
            Assert.Single(dialogs.Messages);

            // It can be read again by the time the user adds an item and saves.
            ToolboxCategory stored = new ToolboxCategory("mine", "Mine");
            stored.Items.Add(new CustomToolboxItem { Caption = "Stored" });
            await Store("mine", stored);
            toolbox.CurrentCategory.Items.Add(new CustomToolboxItem { Caption = "Added" });
            await toolbox.SaveCustomCategory();

            ToolboxCategory saved;
            using (Stream stream = await (await files.GetLocalFile("mine")).OpenStreamForReadAsync())
                saved = (ToolboxCategory)serializer.ReadFromPackage(stream);
            // Sorted so that order does not matter: saving has to keep the stored item as well as
            // the added one, not overwrite it.
            Assert.Equal(new[] { "Added", "Stored" }, saved.Items.Select(i => i.Caption).OrderBy(c => c));
        }

        [Fact]
        public async Task ClosingAChangedDocumentAsksFirst()
        {
            DesignerModel designer = StartDesigner();
            DocumentModel first = OpenDocument(designer, DocumentWithRectangle());
            DocumentModel second = OpenDocument(designer, DocumentWithRectangle());
            second.IsDocumentModified = true;

            // With Confirm false the prompt is refused, so both documents stay open after one
            // question.
            dialogs.Confirm = false;
            await designer.FileModel.CloseDocument(second);
            Assert.Equal(2, designer.DocumentModels.Count);
            Assert.Single(dialogs.Messages);

            dialogs.Confirm = true;
            // Confirmed, the second document closes and the first becomes active again.
            await designer.FileModel.CloseDocument(second);
            Assert.Equal(new[] { first }, designer.DocumentModels);
            Assert.Same(first, designer.DocumentModel);
        }
    }
}
