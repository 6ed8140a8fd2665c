using System.Threading.Tasks;
using Belrelio.Drawing.UI;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Opens the Animator's dialogs: export through the navigation service; the designer and new-document views
    /// are the main window's own panels.
    /// </summary>
    public class DesignerUIService : IDesignerUIService
    {
        public DesignerUIService(IContainer container, DesignerModel model)
        {
            Container = container;
            Model = model;
        }

        public IContainer Container { get; }

        public DesignerModel Model { get; }

        public void ShowDesignerUI()
        {
        }

        public void ShowNewDocumentUI()
        {
        }

        public Task ShowPrintUI()
        {
            return Task.CompletedTask;
        }

        public void ShowExportUI()
        {
            Container.Resolve<IUINavigationService>().ShowModal(new ExportModel(Container, Model));
        }
    }
}
