/*
 * Lets toolbox items be clicked to insert them into the designer document, or dragged out as a
 * copy once the pointer moves more than 3 pixels. A primary press records the start point and the
 * press event. A move past the threshold starts the drag from that press and sets
 * DragDropManager.DragObject to the item. A release inserts the item only when no drag took place.
 * Pressing Enter in the search box runs the toolbox search.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Diagrams.UI;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Key = Avalonia.Input.Key;

namespace Belrelio.Diagrams;

public partial class ToolboxPane : UserControl {
    /// <summary>
    /// Set on a primary press and cleared on release or after a drag finishes. Pointer moves are
    /// ignored while it is false.
    /// </summary>
    private bool _isPressed;
    /// <summary>
    /// Stops a release from inserting the item after a drag, and stops a second drag from starting
    /// while one is running.
    /// </summary>
    private bool _isDragged;
    private Point _mouseStartPoint;
    // Avalonia starts a drag from the press that began it.
    private PointerPressedEventArgs _pressedArgs;
    public ToolboxPane() {
        this.InitializeComponent();
    }

    /// <summary>
    /// Throws if DataContext is not a DesignerModel.
    /// </summary>
    public DesignerModel Model =>
        DataContext as DesignerModel ?? throw new Exception();
    private void Item_PointerPressed(object? sender, PointerPressedEventArgs e) {
        if (e.Pointer.IsPrimary) {
            _isPressed = true;
            _pressedArgs = e;
            _mouseStartPoint = e.GetPosition(this);
        }
    }
    private async void Item_PointerMoved(object? sender, PointerEventArgs e) {
        if (e.Pointer.IsPrimary && _isPressed) {
            var currentPoint = e.GetPosition(this);
            
            var dragSource = sender as Control;
            if (dragSource is not null) {
                var item = dragSource.Tag as ToolboxItem;
                if (item is not null && !_isDragged) {
                    // Example: a press at (10,10) and a move to (14,11) give an X change of 4,
                    // which is over 3, so the drag starts. A move to (12,12) does not start it.
                    if (Math.Abs(currentPoint.X - _mouseStartPoint.X) > 3 || Math.Abs(currentPoint.Y - _mouseStartPoint.Y) > 3) {
                        if (e.Pointer.IsPrimary) {
                            var data = new DataTransfer();
                            // The transfer holds only an empty string under the "toolBox" format.
                            // The dragged item itself is passed through
                            // DragDropManager.DragObject, which is set just below.
                            data.Add(DataTransferItem.Create(DataFormat.CreateStringApplicationFormat("toolBox"), ""));
                            _isDragged = true;
                            
                            DragDropManager.DragObject = item;
                            await DragDrop.DoDragDropAsync(_pressedArgs, data, DragDropEffects.Copy);
                            
                            _isDragged = false;
                            _isPressed = false;
                        }
                    }
                }
            }
        }
    }
    private void Item_PointerReleased(object? sender, PointerReleasedEventArgs e) {
        if (e.Pointer.IsPrimary) {
            _isPressed = false;

            // A press and release that never crossed the threshold counts as a click.
            if (!_isDragged) {
                var itemSource = sender as Control;
                if (itemSource is not null) {
                    var item = itemSource.Tag as ToolboxItem;
                    if (item is not null) {
                        Model.DocumentModel.Insert(item);
                    }
                }
            }
            
            _isDragged = false;
        }
    }
    private void SearchBox_KeyDown(object? sender, KeyEventArgs e) {
        if (e.Key == Key.Enter) {
            Model.ToolboxModel.Search();
        }
    }
}
