/*
 * View service that exposes the current tool, view model and container, raises property change
 * notifications, and offers Update.
 */
using System.ComponentModel;

namespace Belrelio.Drawing
{
    public interface IViewService : INotifyPropertyChanged
    {
        Tool Tool { get; set; }

        DrawingViewModel ViewModel { get; }

        void Update();

        Belrelio.IContainer Container { get; }
    }
}
