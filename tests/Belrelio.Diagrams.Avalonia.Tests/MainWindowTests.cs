using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using FluentAvalonia.UI.Controls;
using Xunit;

namespace Belrelio.Diagrams.Tests
{
    public class MainWindowTests
    {
        internal static readonly HeadlessUnitTestSession session = HeadlessUnitTestSession.StartNew(typeof(App));

        /// <summary>
        /// Creates the window as App does (WindowServices registers its services), shows it and lets
        /// the dispatcher run until the view hands back the designer model. A file system, when
        /// given, takes the place of the window's file dialogs in the same container.
        /// </summary>
        internal static MainWindow Open(IFileSystemProvider files = null)
        {
            MainWindow window = null;
            window = new MainWindow(c =>
            {
                WindowServices.Register(c, window);
                if (files != null)
                {
                    // The container has no way to replace a registration, and the file model reads
                    // the file system once, when the designer model is built right after this.
                    var objects = (Dictionary<Type, object>)typeof(Container).GetField("objects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
                    objects[typeof(IFileSystemProvider)] = files;
                }
            });
            window.Show();
            RunUntil(() => window.Model?.DocumentModel != null);
            return window;
        }

        internal static void RunUntil(Func<bool> condition, int timeoutMs = 20000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            Dispatcher.UIThread.RunJobs();
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out waiting for the dispatcher");
                Thread.Sleep(20);
                Dispatcher.UIThread.RunJobs();
            }
        }

        /// <summary>
        /// Runs a test on the session's UI thread with a window opened for it, and closes the window.
        /// </summary>
        internal static Task InWindow(Action<MainWindow> test, IFileSystemProvider files = null)
        {
            return session.Dispatch(() =>
            {
                var window = Open(files);
                test(window);
                window.Close();
            }, CancellationToken.None);
        }

        /// <summary>
        /// Lets the dispatcher run until the toolbox, which builds on a background thread, has its items.
        /// </summary>
        internal static ToolboxModel Toolbox(MainWindow window)
        {
            RunUntil(() => window.Model.ToolboxModel.Items?.Count > 0);
            return window.Model.ToolboxModel;
        }

        /// <summary>
        /// Selects the page's first shape, as a click on it leaves it.
        /// </summary>
        internal static IDrawingElement SelectFirstShape(MainWindow window)
        {
            var document = window.Model.DocumentModel;
            var shape = (IDrawingElement)document.Page.Elements[0];
            document.SelectionService.Select(shape, Belrelio.Drawing.SelectionMode.Replace);
            Dispatcher.UIThread.RunJobs();
            return shape;
        }

        /// <summary>
        /// Picks a side pane's tab and lets the dispatcher run until the pane is shown.
        /// </summary>
        internal static T ShowPane<T>(MainWindow window, string tabControl, int index) where T : Control
        {
            window.GetVisualDescendants().OfType<TabControl>().Single(t => t.Name == tabControl).SelectedIndex = index;
            RunUntil(() => window.GetVisualDescendants().OfType<T>().Any());
            return window.GetVisualDescendants().OfType<T>().Single();
        }

        [Fact]
        public async Task WindowStartsWithADocumentAndAPage()
        {
            await InWindow(window =>
            {
                Assert.NotNull(window.Model);
                Assert.IsType<DocumentModel>(window.Model.DocumentModel);
                Assert.NotNull(window.Model.DocumentModel.Page);
            });
        }

        [Fact]
        public async Task ToolboxItemClickedAddsAShapeToThePage()
        {
            await InWindow(window =>
            {
                var toolbox = Toolbox(window);
                var page = window.Model.DocumentModel.Page;
                int before = page.Elements.Count;
                // What the pane's item does on a click (press and release without a drag).
                window.Model.DocumentModel.Insert(toolbox.Items[0]);
                Dispatcher.UIThread.RunJobs();
                Assert.Equal(before + 1, page.Elements.Count);
            });
        }

        [Fact]
        public async Task ExportCommandWritesAPngFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            try
            {
                await InWindow(window =>
                {
                    // The menu's "Export..." item: it opens the export dialog.
                    window.Model.AppModel.Commands["Export"].Execute(null);
                    FATaskDialog dialog = null;
                    RunUntil(() => (dialog = window.GetVisualDescendants().OfType<FATaskDialog>().FirstOrDefault()) != null);
                    var model = (ExportModel)((Control)dialog.Content).DataContext;
                    model.ExportFormat = model.Formats.Single(f => f.Value == DrawingExportFormat.Png);
                    dialog.Hide(FATaskDialogStandardResult.OK);
                    RunUntil(() => File.Exists(path) && new FileInfo(path).Length > 8);
                }, new FileAt(path));
                byte[] head = File.ReadAllBytes(path).Take(8).ToArray();
                Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, head);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// The file dialogs answer with one fixed path; the local files (the recent list) lie beside it.
        /// </summary>
        internal class FileAt : IFileSystemProvider
        {
            private readonly IFile file;
            public FileAt(string path) { file = new FileSystemProvider.XamlPathFile(path); }
            private string Local(string fileName) => Path.Combine(Path.GetDirectoryName(file.Path), fileName);

            public Task<IFile> ShowSaveDialog(string filters, string fileName, string extension, IFile suggestedFile = null) => Task.FromResult(file);
            /// <summary>When set, what the open dialog answers instead: a file from the platform's storage provider.</summary>
            internal IFile Picked { get; set; }
            public Task<IFile> ShowOpenDialog(string filters) => Task.FromResult(Picked ?? file);
            public Task<IList<IFile>> ShowOpenMultipleDialog(string filters) => throw new NotSupportedException();
            public Task<IFile> GetLocalFile(string fileName, string folderName = null) => Task.FromResult<IFile>(File.Exists(Local(fileName)) ? new FileSystemProvider.XamlPathFile(Local(fileName)) : null);
            public Task<IList<IFile>> GetLocalFiles(string folderName) => Task.FromResult<IList<IFile>>(new List<IFile>());
            public Task<IFile> CreateLocalFile(string fileName, string folderName = null) => Task.FromResult<IFile>(new FileSystemProvider.XamlPathFile(Local(fileName)));
            public Task DeleteLocalFile(string fileName, string folderName = null) => throw new NotSupportedException();
            public Task<IFile> GetResourceFile(string path) => throw new NotSupportedException();
            public Task<byte[]> CapturePicture() => throw new NotSupportedException();
            public string AddMRUFile(IFile file) => file.Path;
            public Task<IFile> GetMRUFile(string token) => Task.FromResult<IFile>(new FileSystemProvider.XamlPathFile(token));
            public Task<IFile> SaveWithDialogHack(string filters, string fileName, string extension, byte[] data) => throw new NotSupportedException();
            public Task<IFile> SaveHack(IFile file, byte[] data) => throw new NotSupportedException();
        }
    }
}
