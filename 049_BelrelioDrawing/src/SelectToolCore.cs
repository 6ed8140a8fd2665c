/*
 * Base for selection tools. On a press it hit-tests the element chain under the pointer, picks the
 * element to act on and a pending action (replace, toggle or already selected), then chooses an
 * operation. The choices are eraser, pan while space is held, path or lasso selection, a
 * subclass-supplied selection move, a subclass special operation, or a lasso. The fields toSelect,
 * toSelectArray and toSelectAction are set at press time and read later by OnEndOperation and
 * DefaultAction, which apply the action on a release without movement. Holding swaps in a lasso,
 * and keys nudge, delete, step to parent or sibling, or open editors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public abstract class SelectToolCore : BasicTool
    {
        public SelectToolCore(IContainer container)
            : base(container)
        {
            SelectionService = container.Resolve<SelectionService>();
            ClipboardService = container.Resolve<ClipboardService>();
            ChangeTracker = container.Resolve<ChangeTracker>();
        }

        #region SelectTool Implementation

        public SelectionService SelectionService { get; }

        public ClipboardService ClipboardService { get; }

        public ChangeTracker ChangeTracker { get; }

        private bool selectMany;

        public bool SelectMany
        {
            get
            {
                return selectMany;
            }
            set
            {
                if (selectMany != value)
                {
                    selectMany = value;
                    RaisePropertyChanged("SelectMany");
                }
            }
        }

        private bool selectByLasso;

        /// <summary>
        /// SelectByLasso and SelectByPath are mutually exclusive: turning one on turns the other
        /// off. Turning one off touches nothing, which also keeps the two setters from calling each
        /// other repeatedly.
        /// </summary>
        public bool SelectByLasso
        {
            get
            {
                return selectByLasso;
            }
            set
            {
                if (selectByLasso != value)
                {
                    selectByLasso = value;
                    RaisePropertyChanged("SelectByLasso");
                    if (value)
                    {
                        SelectByPath = false;
                    }
                }
            }
        }

        private bool selectByPath;

        public bool SelectByPath
        {
            get
            {
                return selectByPath;
            }
            set
            {
                if (selectByPath != value)
                {
                    selectByPath = value;
                    RaisePropertyChanged("SelectByPath");
                    if (value)
                    {
                        SelectByLasso = false;
                    }
                }
            }
        }

        /// <summary>
        /// toSelectArray holds the hit chain from the last press, as returned by
        /// DrawingTreeUtilities.OutwardAll. toSelect is the element chosen from it, and
        /// toSelectAction is what a release without a drag will do.
        /// </summary>
        private List<IDrawingElement> toSelectArray;

        private IDrawingElement toSelect;

        private SelectAction toSelectAction;

        protected override Handle GetOperationHandle(MouseData data)
        {
            Handle handle = null;
            UpdateToSelect(data);
            // Shift or SelectMany always toggles. Otherwise && binds before ||, so the action is
            // Select when nothing in the hit chain is selected, or when Ctrl is held and toSelect
            // itself is unselected; in every other case it is AlreadySelected. An empty chain
            // yields Select with a null toSelect.
            if (data.ShiftPressed || SelectMany)
            {
                toSelectAction = SelectAction.SelectByXor;
            }
            else
            {
                if (data.CtrlPressed && !SelectionService.Selection.Contains(toSelect) || !ContainsInSelectionAny(toSelectArray))
                {
                    toSelectAction = SelectAction.Select;
                }
                else
                {
                    toSelectAction = SelectAction.AlreadySelected;
                }
            }

            // A toggle press on a hit element sets existSelected, and also existNewNotSelected if
            // that element is unselected. Either way it reaches the move branch, because
            // existSelected is tested first.
            bool existNewNotSelected = toSelect != null && (
                toSelectAction == SelectAction.Select ||
                   toSelectAction == SelectAction.SelectByXor && !SelectionService.Selection.Contains(toSelect));

            bool existSelected = toSelect != null &&
                                 toSelectAction != SelectAction.Select;

            // Checks run in priority order and the first match wins. A plain press on empty space
            // ends in the final lasso.
            if (data.IsEraser)
            {
                handle = new EraserOperation(Container);
            }
            else
            {
                if (IsSpacePressed())
                {
                    handle = new PanOperation(Container);
                }
                else
                {
                    if (SelectByPath)
                    {
                        handle = new SelectPathOperation(Container, SelectMany);
                    }
                    else
                    {
                        if (data.AltPressed || SelectByLasso)
                        {
                            handle = new SelectLassoOperation(Container, SelectMany, false, false, false);
                        }
                        else
                        {
                            if (existSelected)
                            {
                                handle = GetMoveSelectionOperationHandle(data.CtrlPressed, toSelectAction, toSelect, data.ShiftPressed ? MoveAsix.X : MoveAsix.All);
                            }
                            else
                            {
                                // Reached only when nothing was hit or the action is Select, which
                                // lets subclasses claim those presses before the default move or
                                // lasso.
                                Handle specialHandle = GetSpecialOperationHandle(data);
                                if (specialHandle != null)
                                {
                                    handle = specialHandle;
                                }
                                else
                                {
                                    if (existNewNotSelected)
                                    {
                                        handle = GetMoveSelectionOperationHandle(data.CtrlPressed, toSelectAction, toSelect, data.ShiftPressed ? MoveAsix.X : MoveAsix.All);
                                    }
                                    else
                                    {
                                        handle = new SelectLassoOperation(Container, SelectMany, false, false, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return handle;
        }

        /// <summary>
        /// FindElementToSelect is called only from here and always with selectInternal false, so
        /// fallbacks resolve to the last element of the chain.
        /// </summary>
        private void UpdateToSelect(MouseData data)
        {
            IDrawingElement modelItem = ViewModel.HitTest(ViewModel.ToModel(data.Position));
            toSelectArray = DrawingTreeUtilities.OutwardAll(modelItem).ToList();
            toSelect = FindElementToSelect(toSelectArray, false);
        }

        /// <summary>
        /// Prefers the first chain element that shares a parent with any selected element, keeping
        /// selection at the nesting level already in use. For example, with chain [A, B, C] and a
        /// selected sibling of B but none of A, it returns B. With no such sibling, or no drawing
        /// elements selected, it returns C (A if selectInternal). An empty chain gives null.
        /// </summary>
        private IDrawingElement FindElementToSelect(List<IDrawingElement> elements, bool selectInternal)
        {
            if (elements.Count == 0)
            {
                return null;
            }
            if (elements.Count == 1)
            {
                return elements[0];
            }
            if (SelectionService.IsEmpty || !SelectionService.IsAssignable(typeof(IDrawingElement)))
            {
                return elements[selectInternal ? 0 : elements.Count - 1];
            }
            var selectedElement = SelectionService.Selection.OfType<IDrawingElement>().ToList();

            for (int i = 0; i < elements.Count; i++)
            {
                var e = elements[i];
                foreach (IDrawingElement se in selectedElement)
                {
                    if (se.Parent == e.Parent)
                    {
                        return e;
                    }
                }
            }
            return elements[selectInternal ? 0 : elements.Count - 1];
        }

        protected virtual Handle GetSpecialOperationHandle(MouseData data)
        {
            return null;
        }

        #region special commands

        protected override void OnRightClick(MouseData data)
        {
            // Right-click keeps a selection that already contains part of the hit chain. Otherwise
            // it replaces the selection with the last chain element, or clears it when nothing is
            // hit; the context menu opens in every case.
            List<IDrawingElement> modelItems =
                DrawingTreeUtilities.OutwardAll(ViewModel.HitTest(ViewModel.ToModel(data.Position))).ToList();
            if (modelItems.Count > 0)
            {
                if (!ContainsInSelectionAny(modelItems))
                {
                    SelectionService.Select(modelItems[modelItems.Count - 1], SelectionMode.Replace);
                }
            }
            else
            {
                SelectionService.Clear();
            }
            ShowContextMenu(data);
        }

        #endregion special commands

        #endregion SelectTool Implementation

        protected override void OnEndOperation(MouseData data)
        {
            // Selection changes only for a press without movement, outside adorners, that was not
            // turned into a holding lasso. A drag leaves selection to the operation that handled
            // it.
            if (!Handle.IsMoved && !(Handle is Adorner) && !showHolding)
            {
                if (toSelect == null)
                {
                    SelectionService.Clear();
                }
                else
                {
                    switch (toSelectAction)
                    {
                        case SelectAction.Select:
                            SelectionService.Select(toSelect, SelectionMode.Replace);
                            break;

                        case SelectAction.SelectByXor:
                            SelectionService.Select(toSelect, SelectionMode.Xor);
                            break;

                        case SelectAction.AlreadySelected:
                            // Clicking an element of a multi-selection narrows the selection to
                            // it. Clicking the sole selected element runs DefaultAction instead.
                            if (SelectionService.Selection.Count > 1)
                            {
                                SelectionService.Select(toSelect, SelectionMode.Replace);
                            }
                            else
                            {
                                DefaultAction(data);
                            }
                            break;
                    }
                }
            }
        }

        private bool holdingExecuted;
        /// <summary>
        /// Set when Holding replaced the press operation with a lasso, so OnEndOperation skips
        /// click selection; MouseUp clears it only after base.MouseUp returns.
        /// </summary>
        private bool showHolding;

        public override void Holding(MouseData data)
        {
            // Adorner handles keep running. Any other active operation is cancelled, and a lasso
            // (third argument true) is started with the same pointer data.
            if (Handle != null && !(Handle is Adorner))
            {
                if (Handle != null)
                {
                    Handle.PointerCancel(data);
                }
                Handle = new SelectLassoOperation(Container, SelectMany, true,
                                                                      false,
                                                                      false);
                Handle.PointerDown(data);
                showHolding = true;
            }
        }

        public override void MouseUp(MouseData data)
        {
            base.MouseUp(data);
            showHolding = false;
        }

        #region overlayed commands

        public override void KeyDown(KeyboardData data)
        {
            // Step is 10 by default, 1 with Shift and 20 with Ctrl, and Shift wins over Ctrl;
            // Ctrl+Up moves by (0, -20).
            double step = 10;
            if (data.ShiftPressed)
            {
                step = 1;
            }
            else if (data.CtrlPressed)
            {
                step = 20;
            }

            double dx = 0;
            double dy = 0;

            switch (data.Key)
            {
                case Key.Up:
                    dy -= step;
                    data.Handled = true;
                    break;

                case Key.Down:
                    dy += step;
                    data.Handled = true;
                    break;

                case Key.Left:
                    dx -= step;
                    data.Handled = true;
                    break;

                case Key.Right:
                    dx += step;
                    data.Handled = true;
                    break;

                case Key.Escape:
                    SelectParent();
                    data.Handled = true;
                    break;

                case Key.F2:
                    ShowEditor(null);
                    data.Handled = true;
                    break;

                case Key.Delete:
                    Delete();
                    data.Handled = true;
                    break;

                case Key.Tab:
                    SelectNextShape();
                    data.Handled = true;
                    break;
            }

            // Arrow keys are marked handled even with nothing selected, but the selection is moved
            // only when it is non-empty.
            if (dx != 0 || dy != 0)
            {
                if (!SelectionService.IsEmpty)
                {
                    MoveSelection(new Vector2D(dx, dy));
                }
            }
        }

        private void Delete()
        {
            if (ClipboardService.CanDelete())
            {
                ClipboardService.Delete();
            }
        }

        protected abstract Handle GetMoveSelectionOperationHandle(bool createCopy, SelectAction toSelectAction,
                                                                      IDrawingElement toSelect, MoveAsix moveAsix);

        public override void TextInput(string text)
        {
            // A first character that is a letter or digit opens the primary element's editor with
            // the typed text as its start; empty input is ignored.
            if (text.Length > 0 && char.IsLetterOrDigit(text[0]))
            {
                ShowEditor(text);
            }
        }

        protected abstract void MoveSelection(Vector2D delta);

        private bool ContainsInSelectionAny(IEnumerable<IDrawingElement> elements)
        {
            return elements.Any(el => SelectionService.Selection.Contains(el));
        }

        /// <summary>
        /// Climbs one group level: the primary element's parent is selected only if it is an
        /// IGroup, and otherwise the selection is cleared. An empty selection is left alone.
        /// </summary>
        private void SelectParent()
        {
            if (!SelectionService.IsEmpty)
            {
                var primaryElement = SelectionService.PrimarySelection as IDrawingElement;
                if (primaryElement != null && primaryElement.Parent is IGroup)
                {
                    SelectionService.Select(primaryElement.Parent, SelectionMode.Replace);
                }
                else
                {
                    SelectionService.Clear();
                }
            }
        }

        #endregion overlayed commands

        public override void ShowEditor()
        {
            var primaryElement = SelectionService.PrimarySelection as IDrawingElement;
            if (primaryElement != null)
            {
                ShowEditor(primaryElement, null);
            }
        }

        private void ShowEditor(string startText)
        {
            var primaryElement = SelectionService.PrimarySelection as IDrawingElement;
            if (primaryElement != null)
            {
                ShowEditor(primaryElement, startText);
            }
        }

        protected void ShowEditor(IDrawingElement element, string startText)
        {
            Container.Resolve<IDesignTimeBehaviour>(element).ShowEditor(startText);
        }

        /// <summary>
        /// Drill-down on repeated clicks: the hit chain is reversed and the entry after toSelect is
        /// taken, clamped to the end. With reversed chain [C, B, A] and toSelect C, it picks B and
        /// selects it, or opens B's editor if B is already the sole selection. With toSelect A the
        /// index clamps to A. A null toSelect, or one missing from the chain (IndexOf -1), starts
        /// at 0.
        /// </summary>
        protected virtual void DefaultAction(MouseData data)
        {
            List<IDrawingElement> modelItems =
                DrawingTreeUtilities.OutwardAll(ViewModel.HitTest(ViewModel.ToModel(data.Position))).Reverse().ToList();
            if (modelItems.Count == 0)
            {
                return;
            }

            int index = toSelect == null ? 0 : modelItems.IndexOf(toSelect) + 1;
            IDrawingElement toSelect2 = modelItems[Math.Min(index, modelItems.Count - 1)];
            if (toSelect2 != null)
            {
                if (!SelectionService.Selection.Contains(toSelect2) || SelectionService.Selection.Count != 1)
                {
                    SelectionService.Select(toSelect2, SelectionMode.Replace);
                }
                else
                {
                    ShowEditor(toSelect2, null);
                }
            }
        }

        /// <summary>
        /// Cycles among the primary element's siblings with wrap-around; with three siblings, index
        /// 2 is followed by index 0. Nothing happens when it has no siblings.
        /// </summary>
        private void SelectNextShape()
        {
            var primaryElement = SelectionService.PrimarySelection as IDrawingElement;
            if (primaryElement != null)
            {
                ICompositeDrawingElement parent = primaryElement.Parent;
                if (parent.Elements.Count > 1)
                {
                    int index = (parent.Elements.IndexOf(primaryElement) + 1) % parent.Elements.Count;
                    IDrawingElement nextElement = parent.Elements[index];
                    SelectionService.Select(nextElement, SelectionMode.Replace);
                }
            }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            base.DrawOverlay(context);
        }
    }

    /// <summary>
    /// Pending outcome of a press, decided in GetOperationHandle and applied on release. Select
    /// replaces the selection, SelectByXor toggles the element, and AlreadySelected means part of
    /// the hit chain is already selected.
    /// </summary>
    public enum SelectAction
    {
        Select,
        SelectByXor,
        AlreadySelected
    }
}
