using System.ComponentModel;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Dispatch interface, define outline item for designer. This interface is using while expand tree and displays children elements is they implements it.
    /// </summary>
    [DispatchInterface(Key = typeof(object), SupportInheritance = false, IsStateful = true)]
    public interface IElementOutline : INotifyPropertyChanged
    {
        /// <summary>
        /// The element that this outline item stands for.
        /// </summary>
        IDrawingElement DesignedElement { get; }

        /// <summary>
        /// Specifies friendly name for outline item, for example if it is a page, name will be taken from page's name or caption.
        /// This property is using for custom outline items. In case of standard IElementOutilne implementations name for outline item will be taken from text representation of designed object.
        /// </summary>
        string OutlineName { get; }
        /// <summary>
        /// Specifies whether outline item is expanded.
        /// </summary>
        bool IsOutlineExpanded { get; set; }

        /// <summary>
        /// Specifies whether outline item has children
        /// </summary>
        bool IsOutlineHasChildren { get; }

        /// <summary>
        /// Specifies outline item's level in the tree.
        /// </summary>
        int OutlineLevel { get; }

        /// <summary>
        /// Specifies whether outline item is selected.
        /// </summary>
        bool IsSelected { get; set; }
        /// <summary>
        /// Refreshes IsSelected from the current selection.
        /// </summary>
        void UpdateIsSelected();

        bool IsLayer { get; }
        bool IsCurrentLayer { get; }
        /// <summary>
        /// Refreshes IsCurrentLayer against the given layer.
        /// </summary>
        void UpdateIsCurrentLayer(ILayer currentLayer);
    }
}
