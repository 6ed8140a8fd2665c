namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Инструмент "Выделение"
    /// </summary>
    public class SelectTool : ManipulationTool
    {
        #region Поля
        /// <summary>
        /// Начальная точка для выделения рамкой или для рисования "резинки", а также для определения начала перемещения фигуры.
        /// </summary>
        private Vector2D startPos;

        /// <summary>
        /// Кончевая точка для выделения рамкой или для рисования "резинки".
        /// </summary>
        private Vector2D endPos;

        /// <summary>
        /// Область выделения рамкой.
        /// </summary>
        private SelectionArea selectArea;

        /// <summary>
        /// Текущий режим работы инструмента.
        /// </summary>
        private SelectToolMode mode;

        /// <summary>
        /// Рисовальный элемент, который может быть выделен или перемещён.
        /// </summary>
        private IDrawingElement toSelect;

        /// <summary>
        /// Вариант выделения, который будет выполнен, при выделении элемента для перемещения.
        /// </summary>
        private SelectAction toSelectAction;

        /// <summary>
        /// Операция перемещения.
        /// </summary>
        private MoveOperation moveOperation;

        /// <summary>
        /// Выделение.
        /// </summary>
        private SelectionElement selectionElement;

        /// <summary>
        /// Администратор украшения при подсвечивании.
        /// </summary>
        private HighlightAdornerManager highlightAdornerManager;

        /// <summary>
        /// Кеш для быстрого доступа к сервису <see cref="IUIService"/>
        /// </summary>
        private IUIService ui;

        /// <summary>
        /// Контрол текстовой подсказки при перемещении.
        /// </summary>
        private AdornerControl textHintAdornerControl;
        #endregion

        /// <summary>
        /// Инициализирует новый объект класса <see cref="SelectTool"/> с содержимым по умолчанию.
        /// </summary>
        /// <param name="container">Контэйнер автофабрики, позволяющий разрешать разные зависимости.</param>
        public SelectTool(IContainer container) : base(container)
        {
        }

        /// <summary>
        /// Выделение.
        /// </summary>
        /// <value>Объект СелектэблЭлемент, представляющий фактическое выделение.</value>
        public SelectionElement SelectionElement
        {
            get { return this.selectionElement; }

            set
            {
                // Only a different instance triggers cleanup, so assigning the same element again
                // keeps it alive; the old element is cleaned up before the field is replaced.
                if (value != this.selectionElement)
                {
                    if (this.selectionElement != null)
                    {
                        this.selectionElement.Cleanup();
                    }

                    this.selectionElement = value;
                }
            }
        }

        /// <summary>
        /// Получает сервис пользовательского интерфейса.
        /// </summary>
        /// <value>Сервис пользовательского интерфейса.</value>
        private IUIService UI
        {
            // The UI service is resolved once on first use and cached; later calls never go back
            // to the container.
            get { return this.ui ?? (this.ui = this.Container.Resolve<IUIService>()); }
        }

        /// <summary>
        /// Переопределениный метод обработки нажатия левой клавиши мыши.
        /// </summary>
        /// <param name="data">Параметры сообщения мыши</param>
        public override void MouseDown(MouseData data)
        {
            // Берём все элементы под мышкой. Если ни одного нет, то mode = SelectMode.None и значит можем начинать перетаскивание рамки.
            // Иначе mode = SelectMode.Move, и тогда toSelectAction нужно установить в то действие при выделении (или XOr), что фигура попала под мышь. Выбираем обязательно верхний элемент (не нулевой)

            IList<IDrawingElement> allHitElements = this.HitTestAll(data.Position, 2);

            IDrawingElement lastHitElement = null;

            if (allHitElements.Count > 0)
            {
                // With Ctrl the first hit is taken, otherwise the last one, so Ctrl reaches the
                // element at the other end of the hit list.
                lastHitElement = data.CtrlPressed ? allHitElements[0] : allHitElements[allHitElements.Count - 1];
            }

            // Если есть верхний элемент и не нажат альт
            if (lastHitElement != null && !data.AltPressed)
            {
                // Selection is not changed here; it is deferred until the mouse either moves past
                // the drag threshold or is released, depending on toSelectAction.
                toSelect = lastHitElement;

                // То проверяем, какая клавиша нажата и на основе этого устанавливаем toSelectAction
                if (data.ShiftPressed)
                {
                    // Shift takes priority over Ctrl: a Shift click always toggles, whatever the
                    // current selection holds.
                    toSelectAction = SelectAction.SelectByXor;
                }
                else if ((data.CtrlPressed && !this.SelectionService.Selection.Contains(lastHitElement))
                    || !this.ContainsInSelectionAny(allHitElements))
                {
                    // A plain click on a stack where none of the hit elements is selected, or a
                    // Ctrl click on an unselected element, replaces the selection.
                    toSelectAction = SelectAction.Select;
                }
                else
                {
                    // Clicking something already selected keeps the selection intact so a drag
                    // moves the whole group; the release then runs DefaultAction instead.
                    toSelectAction = SelectAction.AlreadySelected;
                }

                // И запускаем механизм проверки надо ли рисовать рамку относительно зоны выделения или перемещать текущую фигуру
                this.PrepareToMoveSelection(data);
            }
            else
            {
                // Иначе включаем рисовку рамки
                this.mode = SelectToolMode.Lasso;
                // Both corners start at the press point, so the frame has zero size until the
                // first move.
                this.startPos = this.endPos = data.Position;
                this.selectArea = new SelectionArea() { Location = data.Position, Size = Vector2D.Empty };
                this.AdornersService.ShowElementsAdorners(new[] { this.selectArea });
            }
        }

        /// <summary>
        /// Переопределенный метод обработки отпускания правой клавиши мыши.
        /// </summary>
        /// <param name="data">Параметры сообщения мыши.</param>
        public override void MouseRightButtonUp(MouseData data)
        {
            // The context menu is shown only when no drag or lasso is in progress.
            if (this.mode == SelectToolMode.None)
            {
                // Если была нажата правая клавиша мыши 
                var allHitElements = this.HitTestAll(data.Position, 2);

                if (allHitElements.Count > 0)
                {
                    // И если под мышью есть хоть 1 объект, то выделить последний, если этот последний не находится в списке выделенных.
                    if (!this.ContainsInSelectionAny(allHitElements))
                    {
                        // Right-clicking an element that is already selected keeps a multiple
                        // selection, so the menu acts on all of it.
                        this.SelectionService.Select(allHitElements[allHitElements.Count - 1], SelectionMode.Replace);
                    }
                }
                else
                {
                    // или очистить выделение, если вокруг мыши никого нет.
                    this.SelectionService.Clear();
                }

                // The menu is requested even after the selection was cleared; ShowContextMenu
                // itself skips an empty tag list.
                this.ShowContextMenu(data);
            }
        }

        /// <summary>
        /// Переопределенный метод обработки перемещения указателя мыши.
        /// </summary>
        /// <param name="data">Параметры сообщения мыши.</param>
        public override void MouseMove(MouseData data)
        {
            // Если нажата левая кнопка, то...
            if (this.mode == SelectToolMode.Move || this.mode == SelectToolMode.ReadyToMove)
            {
                // ReadyToMove is included so the drag threshold can be checked and the move
                // started from here.
                this.TryMoveSelection(data);
            }
            else if (this.mode == SelectToolMode.Lasso)
            {
                // ..если нажата левая кнопка и смещение больше некоторого, то увеличить выделение или перемещать какой-то элемент.
                this.endPos = data.Position;
                this.UpdateSelectArea(this.startPos, this.endPos);
            }

            // Highlighting is updated during a move and when idle, but not while the frame is
            // being drawn or before the drag threshold is passed.
            if (this.mode == SelectToolMode.Move || this.mode == SelectToolMode.None)
            {
                // The highlight uses a wider hit tolerance (12) than clicks do (2), so hover
                // feedback appears before a click would actually hit.
                var element = this.HitTest(data.Position, 12);
                this.highlightAdornerManager.SetElement(element);
            }
        }

        /// <summary>
        /// Переопределенный метод обработки отпускания левой клавиши мыши.
        /// </summary>
        /// <param name="data">Параметры сообщения мыши.</param>
        public override void MouseUp(MouseData data)
        {
            // EndMoveSelection resets mode to None, so the Lasso and ReadyToMove branches below
            // cannot also run on the same release.
            if (this.mode == SelectToolMode.Move)
            {
                this.EndMoveSelection();
            }

            if (this.mode == SelectToolMode.Lasso)
            {
                // Если мы в режиме рисовки рамки, то выделить что-то попавшее в рамку.
                this.mode = SelectToolMode.None;
                this.AdornersService.HideAdorners();

                // The frame is normalised to positive width and height first, so a drag up or left
                // gives the same rectangle as a drag down or right, then converted to model
                // coordinates.
                var selectRectangle = this.ViewSurface.View.ToModel(new Rectangle2D(this.startPos, this.endPos - this.startPos).GetPositiveRectangle());
                var lassoElements = new List<IDrawingElement>();

                // With Ctrl the frame tests leaf elements inside groups; otherwise only top-level
                // elements can be framed.
                foreach (var element in this.GetElementsOnSurface(data.CtrlPressed))
                {
                    // Only elements lying wholly inside the frame are taken; partly covered,
                    // hidden or locked elements are skipped.
                    if (selectRectangle.Contains(element.GetBoundingBox()) && element.IsVisible && !DrawingTreeHelper.IsActualLocked(element))
                    {
                        lassoElements.Add(element);
                    }
                }

                if (data.ShiftPressed)
                {
                    // An empty lasso with Shift leaves the selection as it was, while without
                    // Shift it replaces the selection with nothing.
                    this.SelectionService.SelectMany(lassoElements, SelectionMode.Xor);
                }
                else
                {
                    this.SelectionService.SelectMany(lassoElements, SelectionMode.Replace);
                }
            }

            // Reaching here means the mouse was released without passing the drag threshold, so
            // the press counts as a click.
            if (this.mode == SelectToolMode.ReadyToMove)
            {
                // Если  мы в режиме "Готов к перемещению", то устанавливаем выделение с файн-тюнингом клавиш и в зависимости от варианта действия
                this.mode = SelectToolMode.None;

                // The action chosen at mouse down is applied only now, so a click and a drag on
                // the same element can select differently.
                switch (this.toSelectAction)
                {
                    case SelectAction.Select:
                        this.SelectionService.Select(this.toSelect, SelectionMode.Replace);
                        break;
                    case SelectAction.SelectByXor:
                        this.SelectionService.Select(this.toSelect, SelectionMode.Xor);
                        break;
                    case SelectAction.AlreadySelected:
                        this.DefaultAction(data);
                        break;
                }
            }
        }

        /// <summary>
        /// Переопределенный метод обработки прокрутки колесиком мыши.
        /// </summary>
        /// <param name="data">Параметры сообщения мыши.</param>
        public override void MouseWheel(MouseData data)
        {
            if (this.mode == SelectToolMode.None)
            {
                base.MouseWheel(data);
            }
        }

        /// <summary>
        /// Переопределенный метод обработки опускания клавиши клавиатуры.
        /// </summary>
        /// <param name="data">Параметры сообщения клавиатуры.</param>
        public override void KeyDown(KeyboardData data)
        {
            // Arrow keys move by 10 units; Shift gives a fine 1-unit step and Ctrl a coarse
            // 20-unit step, with Shift taking priority.
            double moveCoeff = 10;
            if (data.ShiftPressed)
            {
                moveCoeff = 1;
            }
            else if (data.CtrlPressed)
            {
                moveCoeff = 20;
            }

            // Перемещаем или на moveCoeff вверх, вниз, влево вправо, или удаляем все фигуры из выделения.
            double deltaMoveX = 0, deltaMoveY = 0;
            switch (data.Key)
            {
                case Key.Up:
                    deltaMoveY = -moveCoeff;
                    data.Handled = true;
                    break;
                case Key.Left:
                    deltaMoveX = -moveCoeff;
                    data.Handled = true;
                    break;
                case Key.Right:
                    deltaMoveX = moveCoeff;
                    data.Handled = true;
                    break;
                case Key.Down:
                    deltaMoveY = moveCoeff;
                    data.Handled = true;
                    break;
                case Key.Escape:
                    this.SelectParent();
                    data.Handled = true;
                    break;
                case Key.F2:
                    this.ShowEditor(null);
                    data.Handled = true;
                    break;
                case Key.Delete:
                    this.Delete();
                    data.Handled = true;
                    break;
                // Insert is listed but does nothing and is not marked handled, so it passes on to
                // other handlers.
                case Key.Insert:
                    break;
            }

            // Only arrow keys produce a nonzero offset; the other keys were fully handled in the
            // switch.
            if (deltaMoveX != 0 || deltaMoveY != 0)
            {
                // Перемещение выделенного элемента на deltaMoveX и deltaMoveY соответственно.
                if (this.SelectionElement != null && !this.SelectionElement.IsLocked)
                {
                    // All selected elements move inside one transaction, so a single key press is
                    // one change for the tracker.
                    this.ChangeTracker.BeginTransaction();

                    IMoveBehaviour mb;
                    foreach (IDrawingElement element in this.SelectionService.Selection)
                    {
                        // Each element gets its own move behaviour, and StartTransform and
                        // EndTransform bracket every single Move.
                        mb = this.Container.Resolve<IMoveBehaviour>(element);
                        mb.StartTransform();
                        mb.Move(new Vector2D(deltaMoveX, deltaMoveY));
                        mb.EndTransform();
                    }

                    this.ChangeTracker.CommitTransaction();
                }
            }
        }

        /// <summary>
        /// Удаляет выделенный элемент.
        /// </summary>
        private void Delete()
        {
            // The clipboard service decides whether the current selection may be deleted;
            // otherwise the user gets a message.
            if (this.ClipboardService.CanDelete())
            {
                this.ClipboardService.Delete();
            }
            else
            {
                this.UI.ShowMessage("Can't delete current selection");
            }
        }

        /// <summary>
        /// Переопределенный метод обработки ввода текста.
        /// </summary>
        /// <param name="text">Текст, который нужно обработать.</param>
        public override void TextInput(string text)
        {
            // Only input starting with a letter or digit opens the editor, and that text becomes
            // its initial content; an empty string is ignored.
            if (text.Length > 0 && char.IsLetterOrDigit(text[0]))
            {
                this.ShowEditor(text);
            }
        }

        /// <summary>
        /// Переопределенный метод обработки действия, выполненного прежде,
        /// чем данный инструмент станет активным.
        /// Здесь мы выводим элементы, которые относятся к документу.
        /// </summary>
        public override void SwitchOn()
        {
            // The base tool is switched on before the adorners are built, and the highlight
            // manager is created last.
            base.SwitchOn();
            this.CreateAdorners();
            // These subscriptions must be removed in SwitchOff, or the tool keeps reacting after
            // it is turned off.
            this.SelectionService.SelectionChanged += this.SelectionService_SelectionChanged;
            this.ChangeTracker.StateChanged += this.ChangeTracker_StateChanged;
            this.highlightAdornerManager = new HighlightAdornerManager(this.Container);
        }

        /// <summary>
        /// After any document change a highlighted element that is no longer in the drawing tree is
        /// dropped, so no highlight stays on a removed element.
        /// </summary>
        void ChangeTracker_StateChanged(object sender, EventArgs e)
        {
            if (this.highlightAdornerManager.CurrentElement != null &&
                !DrawingTreeHelper.ContainsInTree(this.ViewSurface.View.GetRootElement().Elements, this.highlightAdornerManager.CurrentElement))
            {
                this.highlightAdornerManager.ResetElement();
            }
        }

        /// <summary>
        /// Обработчик изменения выделения.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Параметры события.</param>
        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            this.CreateAdorners();
        }

        /// <summary>
        /// Переопределенный метод обработки действия, выполненного перед тем, как данный инструмент станет неактивным.
        /// Здесь мы убираем элементы, которые относятся к документу.
        /// </summary>
        public override void SwitchOff()
        {
            // Teardown unsubscribes first, so no selection event can rebuild adorners while the
            // selection element and adorners are being cleared.
            this.SelectionService.SelectionChanged -= this.SelectionService_SelectionChanged;
            this.ChangeTracker.StateChanged -= this.ChangeTracker_StateChanged;
            // Setting null through the property runs Cleanup on the current selection element.
            this.SelectionElement = null;
            this.HideAdorners();
            base.SwitchOff();
            // The timer is stopped before the manager is dropped; any use of the manager after
            // SwitchOff would hit a null reference.
            this.highlightAdornerManager.TimerStop();
            this.highlightAdornerManager = null;
        }

        /// <summary>
        /// Определяет содержится ли хотя бы одна часть перечисления в выделении.
        /// </summary>
        /// <param name="elements">Элементы, которые могут входить в выделение.</param>
        /// <returns>Возвращает true, - если хотя бы одна часть перечисления содержится в выделении, иначе false.</returns>
        private bool ContainsInSelectionAny(IEnumerable<IDrawingElement> elements)
        {
            return elements.Any(el => this.SelectionService.Selection.Contains(el));
        }

        /// <summary>
        /// Получает коллекцию объектов, расположенных на поверхности.
        /// </summary>
        /// <param name="internalObjects">Признак получения внутренних объектов.</param>
        /// <returns>Коллекция объектов, расположенных на поверхности.</returns>
        private IEnumerable<IDrawingElement> GetElementsOnSurface(Boolean internalObjects)
        {
            // true returns the leaf elements at any depth in the tree; false returns only the
            // root's direct children.
            if (internalObjects)
            {
                return DrawingTreeHelper.GetLeafsInTree(this.ViewSurface.View.GetRootElement().Elements);
            }
            else
            {
                return this.ViewSurface.View.GetRootElement().Elements;
            }
        }

        /// <summary>
        /// Переход к родительскому элементу.
        /// </summary>
        private void SelectParent()
        {
            // Escape climbs one level: a selected element inside a group selects that group, and
            // otherwise the selection is cleared. An empty selection is left alone.
            if (!this.SelectionService.IsEmpty)
            {
                IDrawingElement element = this.SelectionService.PrimarySelection as IDrawingElement;
                if (element != null && element.Parent is IGroup)
                {
                    this.SelectionService.Select(element.Parent, SelectionMode.Replace);
                }
                else
                {
                    this.SelectionService.Clear();
                }
            }
        }

        /// <summary>
        /// Walks up the parent chain recursively and returns true if any ancestor is selected; for
        /// a root element with no parent it returns false.
        /// </summary>
        private bool IsParentSelected(IDrawingElement element)
        {
            IDrawingElement parent = element.Parent;
            if (parent == null)
            {
                return false;
            }

            if (this.SelectionService.Selection.Contains(parent))
            {
                return true;
            }

            return this.IsParentSelected(parent);
        }

        /// <summary>
        /// Открытие редактора для выделенного объекта.
        /// </summary>
        /// <param name="startText">Начальный текст.</param>
        private void ShowEditor(String startText)
        {
            // Only the primary selection is edited, and only when it is a drawing element.
            IDrawingElement afigure = this.SelectionService.PrimarySelection as IDrawingElement;
            if (afigure != null)
            {
                this.ShowEditor(afigure, startText);
            }
        }

        /// <summary>
        /// Открытие редактора для выделенного объекта.
        /// </summary>
        /// <param name="element">Объект для которого будет открыт редактор.</param>
        /// <param name="startText">Начальный текст.</param>
        protected virtual void ShowEditor(IDrawingElement element, String startText)
        {
            var editorService = this.Container.Resolve<InplaceEditorService>();
            editorService.ShowEditor(element, startText);
        }

        /// <summary>
        /// Действие при щелчке по уже выделенному элементу.
        /// </summary>
        /// <param name="data">Параметры сообщения мыши.</param>
        protected virtual void DefaultAction(MouseData data)
        {
            // The hit list is reversed so the search runs in the opposite order from MouseDown.
            IList<IDrawingElement> allHitElements = this.HitTestAll(data.Position, 2).Reverse().ToList();

            if (allHitElements.Count == 0)
            {
                return;
            }

            var selectedFigure = this.SelectionService.PrimarySelection as IDrawingElement;
            // Each click on an already selected stack moves on to the next hit element. For
            // example, with three hits and the primary at index 0 the next is index 1; if the
            // primary is not among the hits, IndexOf gives -1, so index 0 is used. Math.Min keeps
            // the last element once the end is reached.
            var index = selectedFigure == null ? 0 : allHitElements.IndexOf(selectedFigure) + 1;
            IDrawingElement defaultSelectFigure = allHitElements[Math.Min(index, allHitElements.Count - 1)];
            if (defaultSelectFigure != null)
            {
                // A click on a selected element first makes the next one in the stack the
                // selection; only when it is already selected does it open that figure's own tool
                // or the text editor.
                if (!this.SelectionService.Selection.Contains(defaultSelectFigure))
                {
                    this.SelectionService.Select(defaultSelectFigure, SelectionMode.Replace);
                }
                else
                {
                    var service = this.Container.Resolve<IToolServies>();
                    var spToolForFigure = service.ResolveSpecificTool(defaultSelectFigure);
                    if (spToolForFigure != null)
                    {
                        var viewService = this.Container.Resolve<IViewService>();
                        // Setting the view's tool switches away from this tool.
                        viewService.Tool = spToolForFigure;
                    }
                    else
                    {
                        this.ShowEditor(defaultSelectFigure, null);
                    }
                }
            }
        }

        /// <summary>
        /// Метод отображения контекстного меню.
        /// </summary>
        /// <param name="data">Параметры сообщения мыши.</param>
        protected virtual void ShowContextMenu(MouseData data)
        {
            var smartTagExecutor = this.Container.Resolve<ISmartTagExecutor>();
            var smartTagService = this.Container.Resolve<ISmartTagService>();
            IList<SmartTagItem> smartTags = smartTagService.GetSmartTags();
            // When there are no smart tags, no popup is shown.
            if (smartTags.Count > 0)
            {
                smartTagExecutor.ShowSmartTagsPopup(smartTags, this.ViewSurface.View.UIElement, data.Position);
            }
        }

        /// <summary>
        /// Подготовить каретку или выделение к началу перемещения
        /// </summary>
        /// <param name="data">Параметры сообщения мыши.</param>
        private void PrepareToMoveSelection(MouseData data)
        {
            // This only arms a drag; the move starts in TryMoveSelection once the pointer has
            // moved far enough.
            this.mode = SelectToolMode.ReadyToMove;
            this.startPos = data.Position;
        }

        /// <summary>
        /// Переместить каретку или выделение
        /// </summary>
        /// <param name="data">Параметры сообщения мыши.</param>
        private void TryMoveSelection(MouseData data)
        {
            if (this.mode == SelectToolMode.ReadyToMove)
            {
                // The pointer must move more than 3 units from the press point, so small jitter
                // during a click does not start a move.
                if ((this.startPos - data.Position).Length > 3)
                {
                    this.mode = SelectToolMode.Move;

                    if (this.toSelectAction == SelectAction.Select)
                    {
                        // An element whose group is already selected is not reselected on its own,
                        // so the drag moves the whole group.
                        if (!this.IsParentSelected(this.toSelect))
                        {
                            this.SelectionService.Select(this.toSelect, SelectionMode.Replace);
                        }
                    }
                    else if (this.toSelectAction == SelectAction.SelectByXor)
                    {
                        // When a Shift drag starts, the element is added rather than toggled, so
                        // the dragged element is always part of the moved selection.
                        this.SelectionService.Select(this.toSelect, SelectionMode.Add);
                    }

                    // The transaction and operation are opened here and closed in
                    // EndMoveSelection; these calls must stay paired.
                    this.ChangeTracker.BeginTransaction();
                    this.ChangeTracker.BeginOperation();

                    // Ctrl while dragging duplicates the selection first, when copying is allowed.
                    if (data.CtrlPressed && this.ClipboardService.CanCopy())
                    {
                        this.ClipboardService.Duplicate();
                    }

                    // The snap distance is 10 view units converted to model size, so snapping
                    // feels the same at any zoom.
                    this.moveOperation = new MoveOperation(
                        this.SelectionElement,
                        this.Container,
                        this.GetElementsOnSurface(true),
                        this.ViewSurface.View.SizeToModel(10));
                    this.moveOperation.Start(this.ViewSurface.View.ToModel(data.Position));

                    this.textHintAdornerControl = TextHintAdorner.AddControl(this.Container, this.SelectionElement, TextHindAdornerKind.Location);
                }
            }

            // A locked selection stays in Move mode but does not move; the operation is still
            // ended on release.
            var isLocked = this.SelectionElement != null ? this.SelectionElement.IsLocked : false;
            if (this.mode == SelectToolMode.Move && !isLocked)
            {
                this.moveOperation.Move(this.ViewSurface.View.ToModel(data.Position));

                var movableBounds = this.Container.Resolve<IMoveBehaviour>(this.SelectionElement).GetLogicalBounds().GetBoundingBox();
                // The view scrolls to keep the bounds of the moving selection visible.
                this.ViewSurface.View.ScrollFit(movableBounds);
            }
        }

        /// <summary>
        /// Завершает процесс перемещения
        /// </summary>
        private void EndMoveSelection()
        {
            // Only a real move has an open transaction and a hint to remove; mode is reset in
            // every case.
            if (this.mode == SelectToolMode.Move)
            {
                TextHintAdorner.RemoveContrtol(Container, this.textHintAdornerControl);
                this.moveOperation.End();
                this.ChangeTracker.EndOperation();
                this.ChangeTracker.CommitTransaction();

                this.moveOperation = null;
            }

            this.mode = SelectToolMode.None;
        }

        /// <summary>
        /// Создание элементов для выделения.
        /// </summary>
        private void CreateAdorners()
        {
            // Handles are shown only when the selection is non-empty and its items can be assigned
            // to drawing elements; otherwise every adorner is hidden.
            if (!this.SelectionService.IsEmpty
                && this.SelectionService.IsAssignable(typeof(IDrawingElement)))
            {
                this.SelectionElement = new SelectionElement(this.SelectionService.Selection.Cast<IDrawingElement>());

                // A single element shows its own adorners; a multiple selection shows shared
                // resize handles and a rotate handle.
                if (this.SelectionService.Selection.Count == 1)
                {
                    this.AdornersService.ShowElementsAdorners(new[] { this.SelectionService.PrimarySelection as IDrawingElement });
                }
                else
                {
                    this.ShowSelectionAdorners();
                }
            }
            else
            {
                this.AdornersService.HideAdorners();
            }
        }

        /// <summary>
        /// Отображение контроллов выделения мышью.
        /// </summary>
        private void ShowSelectionAdorners()
        {
            List<Adorner> adorners = new List<Adorner>();
            ResizeAdorner.CreateResizeAdorners(adorners, this.SelectionElement, this.Container);
            adorners.Add(new RotateAdorner(this.Container, this.SelectionElement));

            this.AdornersService.ShowAdorners(adorners);
        }

        /// <summary>
        /// Скрытие контроллов выделения мышью.
        /// </summary>
        private void HideAdorners()
        {
            this.AdornersService.HideAdorners();
        }

        /// <summary>
        /// Обновляет расположение и размеры прямоугольника выделения.
        /// </summary>
        /// <param name="startPoint">Начальная точка выделения.</param>
        /// <param name="endPoint">Конечная точка выделения.</param>
        private void UpdateSelectArea(Vector2D startPoint, Vector2D endPoint)
        {
            // The frame is normalised so its size is never negative, whichever way the pointer is
            // dragged.
            Rectangle2D rect = new Rectangle2D(startPoint, endPoint - startPoint).GetPositiveRectangle();
            this.selectArea.Location = rect.Location;
            this.selectArea.Size = rect.Size;
        }
    }
}
