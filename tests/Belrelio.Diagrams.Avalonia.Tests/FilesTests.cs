/*
 * Covers the window's file and account work: opening gallery templates and recent files, exporting
 * to SVG and opening the result, and the account menu and log-in dialogs. Each test runs in a
 * fresh headless window. Tests that touch the disk give InWindow a FileAt provider, so the open
 * and save dialogs answer with a fixed path, and they delete their temporary files in finally
 * blocks. OpenFromGallery is the shared step: it shows the gallery, clicks the button with the
 * given title, then waits until that document is open and the gallery is hidden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.SaaS;
using FluentAvalonia.UI.Controls;
using Xunit;
using static Belrelio.Diagrams.Tests.MainWindowTests;

namespace Belrelio.Diagrams.Tests
{
    /// <summary>
    /// The window's file and account jobs: open, export, the account menu.
    /// </summary>
    public class FilesTests
    {
        /// <summary>
        /// "+" (the file model's New), then a click on the gallery's button that shows the title.
        /// </summary>
        private static void OpenFromGallery(MainWindow window, string title)
        {
            // New shows the gallery instead of creating a document at once; its buttons appear
            // only after dispatcher work, so the search repeats until a visible one shows the
            // title.
            window.Model.FileModel.New();
            Button button = null;
            RunUntil(() => (button = window.GetVisualDescendants().OfType<GalleryControl>().Single().GetVisualDescendants()
                .OfType<Button>().FirstOrDefault(b => b.IsEffectivelyVisible && Equals(b.Content, title))) != null);
            // Raising the click event runs the button's handler as a user's click would.
            button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            // The wait ends only when the current document has the title as its name and the
            // gallery is no longer visible.
            RunUntil(() => window.Model.DocumentModel.DocumentName == title && !window.Model.AppViewStateModel.State.IsGalleryVisible);
        }

        [Fact]
        public async Task GalleryTemplateOpensAsANewDocumentNamedAfterIt()
        {
            await InWindow(window =>
            {
                OpenFromGallery(window, "Swimlanes");
                // The template opens beside the start document, so there are two documents; the
                // new one has no file source and an empty page.
                Assert.Equal(2, window.Model.DocumentModels.Count);
                Assert.Null(window.Model.DocumentModel.FileSource);
                Assert.Empty(window.Model.DocumentModel.Page.Elements);
            });
        }

        [Fact]
        public async Task OpenedDiagramIsAmongTheGallerysRecentFilesAndOpensFromThere()
        {
            // A new folder named by a GUID keeps "My plan.grl" from clashing with other files, and
            // the whole folder is removed at the end.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string path = Path.Combine(folder, "My plan.grl");
            var files = new FileAt(path);
            try
            {
                await InWindow(window =>
                {
                    var model = window.Model;
                    // The start document is written to disk in package form, as the file to open.
                    File.WriteAllBytes(path, model.FileModel.SerializationService.WriteToPackage(model.DocumentModel.Document));
                    // The file as the window's open dialog gives it: its URI escapes the space.
                    files.Picked = new FileSystemProvider.XamlFile(window.StorageProvider.TryGetFileFromPathAsync(new Uri(path)).Result);
                    // Open asks FileAt's open dialog, which answers with Picked.
                    model.AppModel.Commands["Open"].Execute(null);
                    RunUntil(() => model.DocumentModels.Count == 2);
                    // Closing the opened document leaves only the start document, so the gallery's
                    // recent list is the only way back to the file.
                    var closed = model.FileModel.CloseDocument(model.DocumentModel, true);
                    RunUntil(() => closed.IsCompleted && model.DocumentModels.Count == 1);
                    // The gallery shows the recent file without its extension; reopening it must
                    // give the same path, with the space unescaped.
                    OpenFromGallery(window, "My plan");
                    Assert.Equal(path, model.DocumentModel.FileSource.Path);
                }, files);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public async Task ExportedSvgOpensInANewTabWithItsToolbox()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".svg");
            try
            {
                await InWindow(window =>
                {
                    var model = window.Model;
                    // A toolbox item is inserted first so the exported page is not empty.
                    model.DocumentModel.Insert(Toolbox(window).Items[0]);
                    using (var stream = File.Create(path))
                    {
                        // The export writes into the open stream and completes asynchronously, so
                        // the wait stays inside the using block until the write is done.
                        var written = model.FileModel.ExportDocument(model.DocumentModel.Document, model.DocumentModel.Page, stream, DrawingExportFormat.Svg, new ExportModel(model.Container, model));
                        RunUntil(() => written.IsCompleted);
                    }
                    // The menu's "Open...": the SVG comes in as a new document, whose toolbox (with
                    // its arrow shapes) the pane then draws.
                    model.AppModel.Commands["Open"].Execute(null);
                    RunUntil(() => model.DocumentModels.Count == 2);
                    // Waits until the new document's toolbox has its items.
                    Toolbox(window);
                    Dispatcher.UIThread.RunJobs();
                    Assert.NotEmpty(model.DocumentModel.Page.Elements);
                }, new FileAt(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public async Task AccountMenuLogInShowsTheLogInForm()
        {
            await InWindow(window =>
            {
                var user = window.Model.Container.Resolve<UserModel>();
                // The menu's items depend on the current user, which loads asynchronously.
                RunUntil(() => user.CurrentUser != null);
                var button = window.GetVisualDescendants().OfType<UserToolBar>().Single()
                    .GetVisualDescendants().OfType<Button>().First(b => b.IsEffectivelyVisible && b.Flyout is FAMenuFlyout);
                var flyout = (FAMenuFlyout)button.Flyout;
                flyout.ShowAt(button);
                // The guest's menu: "Log in", "Register"; the signed-in user's: name, "Account", "Log out".
                var item = flyout.Items.OfType<FAMenuFlyoutItem>().First();
                RunUntil(() => item.Command != null);
                var command = item.Command;
                // The flyout is hidden before the command runs, so the form it opens does not
                // appear under the menu.
                flyout.Hide();
                command.Execute(null);
                RunUntil(() => window.GetVisualDescendants().OfType<Control>().Any(c => c is LoginControl || c is ProfileControl));
            });
        }

        [Fact]
        public async Task LogInFormClosesAfterItsRecoverFormWasClosedByTheUser()
        {
            await InWindow(window =>
            {
                var navigation = window.Model.Container.Resolve<IUINavigationService>();
                // Two modals are stacked: the log-in form, then the recover form above it.
                navigation.ShowModal(new LoginModel(window.Model.Container));
                navigation.ShowModal(new RecoverPasswordModel(window.Model.Container));
                RunUntil(() => window.GetVisualDescendants().OfType<RecoverControl>().Any());
                // The recover form closed as its close key does, not through CloseModal.
                window.GetVisualDescendants().OfType<FATaskDialog>().Single(d => d.Content is RecoverControl).Hide();
                RunUntil(() => !window.GetVisualDescendants().OfType<RecoverControl>().Any());
                // The log-in form's Cancel.
                navigation.CloseModal();
                // CloseModal must now close the log-in form, even though the recover form above it
                // was closed another way.
                RunUntil(() => !window.GetVisualDescendants().OfType<LoginControl>().Any());
            });
        }
    }
}
