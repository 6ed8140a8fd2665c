/*
 * Lets the user select, rename and reorder the rows of an outline list with taps, double-taps and
 * drag-and-drop. A primary press records its position and event args, and a move of more than 3
 * units starts a drag. The drag gathers the outlines to move, then awaits the drag operation and
 * resets all drag state when it ends. Each row gets DragOver and Drop handlers once loaded; both
 * ask the outline service for a drop mode from the pointer's relative height in the row. DragOver
 * places the dragPos marker, Drop passes outlines, target and mode to the service, and leaving the
 * container hides the marker.
 */
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using System;
using System.Collections.Generic;
using System.Linq;
using SelectionMode = Belrelio.Drawing.SelectionMode;

namespace Belrelio.Diagrams
{
    public partial class LayersPane : UserControl
    {
        /// <summary>
        /// Set only by a primary press; cleared on release or once an awaited drag finishes, so a
        /// later move without a new press cannot start a drag.
        /// </summary>
        bool isPressed = false;
        /// <summary>
        /// Stays true for the whole awaited drag, which makes the tap and double-tap handlers
        /// ignore input meanwhile.
        /// </summary>
        bool isDragged = false;
        Point mouseStartPoint;
        const string outlineFormatId = "Outlines";
        /// <summary>
        /// The payload is an empty string; the item's presence only marks the drag as a row move,
        /// while the dragged outlines travel in dragOutlines.
        /// </summary>
        static readonly DataFormat<string> outlineFormat = DataFormat.CreateStringApplicationFormat(outlineFormatId);
        // Avalonia starts a drag from the press that began it.
        PointerPressedEventArgs pressedArgs;
        /// <summary>
        /// Filled by SetDragOutlines just before a drag and cleared after it; GetDropMode and
        /// layer_Drop read it during the drag.
        /// </summary>
        List<IElementOutline> dragOutlines;
        public LayersPane()
        {
            InitializeComponent();

            // Bubble routing also lets DragLeave raised on a row reach this handler, so the marker
            // hides whenever the pointer leaves a row; the next DragOver shows it again.
            itemsControlContainer.AddHandler(DragDrop.DragLeaveEvent, new EventHandler<DragEventArgs>(container_DragLeave), RoutingStrategies.Direct | RoutingStrategies.Bubble);
        }

        public DesignerModel Model
        {
            // Throws when the DataContext is not a DesignerModel, so handlers using Model fail
            // loudly instead of acting on null.
            get => DataContext as DesignerModel ?? throw new Exception();
        }

        private void Button_Tapped(object sender, TappedEventArgs e)
        {
            // Marks the tap handled so the event stops bubbling to ancestor handlers.
            e.Handled = true;
        }

        private async void layer_PointerPressed(object? sender, PointerPressedEventArgs e)
        {
            if (e.Pointer.IsPrimary)
            {
                isPressed = true;
                pressedArgs = e;
                mouseStartPoint = e.GetPosition(this);
            }
        }

        private async void layer_PointerMoved(object? sender, PointerEventArgs e)
        {
            if (isPressed && e.Pointer.IsPrimary)
            {
                Point curPoint = e.GetPosition(this);
                if (!isDragged)
                {
                    // Either axis must exceed 3 units: a move from (10,10) to (14,11) starts a
                    // drag, while one to (12,12) does not.
                    if (Math.Abs(curPoint.X - mouseStartPoint.X) > 3 || Math.Abs(curPoint.Y - mouseStartPoint.Y) > 3)
                    {
                        DataTransfer data = new DataTransfer();
                        data.Add(DataTransferItem.Create(outlineFormat, ""));
                        // Must run before the drag starts, since DragOver and Drop read
                        // dragOutlines while the drag is in progress.
                        SetDragOutlines(e);
                        isDragged = true;
                        // The method resumes only after the drop completes or is cancelled; until
                        // then isDragged stays true.
                        await DragDrop.DoDragDropAsync(pressedArgs, data, DragDropEffects.Move);
                        primaryDragOutline = null;
                        dragOutlines = null;
                        isPressed = false;
                        isDragged = false;
                    }
                }
            }
        }

        /// <summary>
        /// The outline of the row under the pointer when the drag began.
        /// </summary>
        IElementOutline? primaryDragOutline = null;

        private void layer_PointerReleased(object? sender, PointerReleasedEventArgs e)
        {
            if (e.Pointer.IsPrimary && isPressed)
            {
                isPressed = false;
                isDragged = false;
            }
        }

        private void layer_Tapped(object? sender, TappedEventArgs e)
        {
            if (!isDragged)
            {
                var control = sender as Control;
                if (control is not null)
                {
                    if (control.DataContext is IElementOutline outline)
                    {
                        if (outline.DesignedElement is Element el)
                        {
                            if (outline.IsLayer)
                            {
                                // The tapped row is a layer, so it becomes the current layer; if
                                // el is not a Layer, the current layer becomes null.
                                Model.DocumentModel.Page.CurrentLayer = el as Layer;
                            }
                            else
                            {
                                // Shift adds the element to the selection; any other tap replaces
                                // the selection with it.
                                Model.DocumentModel.SelectionService.Select(el, e.KeyModifiers.HasFlag(KeyModifiers.Shift) ? SelectionMode.Add : SelectionMode.Set);
                            }
                        }
                    }

                }
            }
        }

        private void layer_DoubleTapped(object? sender, TappedEventArgs e)
        {
            if (!isDragged)
            {
                var control = sender as Control;
                if (control is not null)
                {
                    if (control.DataContext is IElementOutline outline)
                    {
                        if (outline.DesignedElement is Element el)
                        {
                            Model.DocumentModel.RenameElement(el);
                        }
                    }
                }
            }
        }

        private void layer_DragOver(object? sender, DragEventArgs e)
        {
            if (e.DataTransfer.Contains(outlineFormat))
            {
                var control = sender as Control;
                if (control is not null)
                {
                    var dropMode = GetDropMode(control, e);
                    if (dropMode == OutlineDropMode.None)
                    {
                        e.DragEffects = DragDropEffects.None;
                    }
                    else
                    {
                        e.DragEffects = DragDropEffects.Move;
                        dragPos.IsVisible = true;

                        // Converts the row's origin to container coordinates so the marker,
                        // positioned by margin inside the container, lines up with the row; if no
                        // transform exists, (0,0) is used.
                        Point pointInParent = control.TransformToVisual(itemsControlContainer)?.Transform(new Point(0, 0)) ?? new Point(0, 0);
                        Rect rect = new Rect(pointInParent.X, pointInParent.Y, control.Bounds.Width, control.Bounds.Height);
                        IElementOutline el = control.DataContext as IElementOutline ?? throw new Exception();

                        // Indents the marker by nesting depth: level 1 gives 10, level 3 gives 30.
                        int margin = 10 + (el.OutlineLevel - 1) * 10;

                        switch (dropMode)
                        {
                            case OutlineDropMode.BeforeSibling:
                                // A 4-unit bar centred on the row's top edge, hence Y minus 2.
                                dragPos.Margin = new Thickness(margin, rect.Y - 2, 0, 0);
                                dragPos.Height = 4;
                                break;
                            case OutlineDropMode.Inside:
                                // Covers the whole row to show the drop will nest inside it.
                                dragPos.Margin = new Thickness(margin, rect.Y, 0, 0);
                                dragPos.Height = rect.Height;
                                break;
                            case OutlineDropMode.AfterSibling:
                                dragPos.Margin = new Thickness(margin, rect.Y + rect.Height - 2, 0, 0);
                                dragPos.Height = 4;
                                break;
                            case OutlineDropMode.AfterAllSiblings:
                                // Same bottom-edge bar as AfterSibling but indented 20 more units
                                // to set this case apart.
                                dragPos.Margin = new Thickness(margin + 20, rect.Y + rect.Height - 2, 0, 0);
                                dragPos.Height = 4;
                                break;
                        }
                    }
                }
                else
                {
                    dragPos.IsVisible = false;
                    e.DragEffects = DragDropEffects.None;
                }
            }
            else
            {
                dragPos.IsVisible = false;
                e.DragEffects = DragDropEffects.None;
            }
            // Handling the event stops ancestor handlers registered for DragOver from recomputing
            // the effect and marker.
            e.Handled = true;
        }

        private void layer_Drop(object? sender, DragEventArgs e)
        {
            if (e.DataTransfer.Contains(outlineFormat))
            {
                // This uses sender, as DragOver does, so the drop target is the row the handler
                // is attached to, matching the marker shown during DragOver.
                var control = sender as Control;
                if (control is not null)
                {
                    IElementOutline? outline = control.DataContext as IElementOutline;
                    OutlineDropMode mode = GetDropMode(control, e);
                    // The target row and mode are recomputed here rather than cached from
                    // DragOver, using the same sender and position logic.
                    Model.DocumentModel.OutlineService.PerformDrop(dragOutlines, outline, mode);
                }
            }
            e.Handled = true;
            // The marker is hidden after every drop, whether or not the format matched.
            dragPos.IsVisible = false;
        }

        private void container_DragLeave(object? sender, DragEventArgs e)
        {
            e.Handled = true;
            dragPos.IsVisible = false;
        }

        private OutlineDropMode GetDropMode(Control grid, DragEventArgs e)
        {
            DesignerModel? model = DataContext as DesignerModel;
            if (model is not null)
            {
                var element = grid.DataContext as IElementOutline;
                // Relative height within the row: a pointer at Y 6 in a 24-high row gives 0.25,
                // and the outline service maps that fraction to a drop mode.
                double position = e.GetPosition(grid).Y / grid.Bounds.Height;
                return model.DocumentModel.OutlineService.GetDropMode(dragOutlines, element, position);
            }
            else
            {
                throw new Exception();
            }
        }

        private void SetDragOutlines(PointerEventArgs e)
        {
            DesignerModel? model = DataContext as DesignerModel;
            if (model is not null)
            {
                // The row's DataContext is read from the element that raised the move, which
                // inherits the row's outline as its DataContext.
                var control = e.Source as Control;
                if (control is not null)
                {
                    primaryDragOutline = control.DataContext as IElementOutline;
                    if (primaryDragOutline is not null)
                    {
                        // If the pressed row is already selected, the whole selection is dragged;
                        // each IDrawingElement in it is resolved to its outline, and other
                        // selected items are skipped.
                        if (model.DocumentModel.SelectionService.Selection.Contains(primaryDragOutline.DesignedElement))
                        {
                            dragOutlines = model.DocumentModel.SelectionService.Selection.OfType<IDrawingElement>().Select(el => model.DocumentModel.Container.Resolve<IElementOutline>(el)).ToList();
                        }
                        else
                        {
                            // Otherwise the selection is replaced by the pressed element alone, so
                            // the drag matches what is shown as selected.
                            model.DocumentModel.SelectionService.Select(primaryDragOutline.DesignedElement, SelectionMode.Set);
                            dragOutlines = new List<IElementOutline> { primaryDragOutline };
                        }
                    }
                }
            }
        }

        private void layer_Loaded(object? sender, RoutedEventArgs e)
        {
            var control = sender as Control;
            if (control is not null)
            {
                // Drag handlers are attached per row as each one loads, with Direct and Bubble
                // routing so events raised on a row's children also reach them.
                control.AddHandler(DragDrop.DragOverEvent, new EventHandler<DragEventArgs>(layer_DragOver), RoutingStrategies.Direct | RoutingStrategies.Bubble);
                control.AddHandler(DragDrop.DropEvent, new EventHandler<DragEventArgs>(layer_Drop), RoutingStrategies.Direct | RoutingStrategies.Bubble);
            }
        }
    }
}
