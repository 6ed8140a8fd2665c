/*
 * Outline-tree entry for one drawing element, giving its name, level, expansion and child flags,
 * selection and layer state, with property change notification. UpdateIsSelected and
 * UpdateIsCurrentLayer refresh the selection and current-layer state.
 */
using System.ComponentModel;
using Belrelio.Dispatch;

namespace Belrelio.Drawing;

[DispatchInterface(Key = typeof(object), SupportInheritance = false, IsStateful = true)]
public interface IElementOutline : INotifyPropertyChanged
{
    IDrawingElement DesignedElement { get; }
    string OutlineName { get; }
    bool IsOutlineExpanded { get; set; }
    bool IsOutlineHasChildren { get; }
    int OutlineLevel { get; }
    bool IsSelected { get; set; }
    void UpdateIsSelected();
    bool IsLayer { get; }
    bool IsCurrentLayer { get; }
    void UpdateIsCurrentLayer(ILayer currentLayer);
}
