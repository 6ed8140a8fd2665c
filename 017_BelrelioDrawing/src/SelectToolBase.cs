/*
 * Pointer and keyboard logic of the selection tool. MouseDown hit-tests, decides what a click
 * would do to the pressed element, and chooses a ToolBehaviour (pan, recognize, special, move or
 * lasso). MouseMove and MouseUp forward to that behaviour. When it never became active, MouseUp
 * applies the click selection instead. The keyboard handles nudging, Escape, Tab, F2 and Delete.
 * While switched on, the tool listens to SelectionChanged, rebuilds SelectionElement and replaces
 * the adorner group to match the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    public abstract class SelectToolBase : ManipulationTool
    {
        private bool selectMany;


        private bool selectByLasso;

        /// <summary>
        ///		Gets and sets value indication if initial pan mode is On.
        /// </summary>
        public BehaviourMask PanMode
        {
            get
            {
                return panMode;
            }
            set
            {
                if (panMode != value)
                {
                    panMode = value;
                    RaisePropertyChanged(nameof(PanMode));
                }
            }
        }
        /// <summary>
        /// Read for each pointer type by InBehaviourMask. BehaviourMask.None also makes
        /// IsViewHitTestVisible false.
        /// </summary>
        private BehaviourMask panMode;

        /// <summary>
        ///		Gets and sets value indication if initial text recognize mode is On.
        /// </summary>
        public BehaviourMask RecognizeMode
        {
            get
            {
                return recognozeMode;
            }
            set
            {
                if (recognozeMode != value)
                {
                    recognozeMode = value;
                    RaisePropertyChanged(nameof(RecognizeMode));
                }
            }
        }
        /// <summary>
        /// Checked in the same way as PanMode, through ActualCanRecognize.
        /// </summary>
        private BehaviourMask recognozeMode;

        /// <summary>
        /// A fixed form of holding Shift: ActualSelectMany ORs the two, and the value is also
        /// passed to every SelectLassoToolBehaviour created here.
        /// </summary>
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
                    RaisePropertyChanged(nameof(SelectMany));
                }
            }
        }

        /// <summary>
        /// ActualLassoMode ORs this setting with Alt to ignore element hits. The empty-space branch
        /// of MouseDown then tests this setting itself, so Alt alone still tries pan, recognize and
        /// special behaviour before the final lasso fallback.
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
                    RaisePropertyChanged(nameof(SelectByLasso));
                }
            }
        }

        public SelectToolBase(IContainer container)
            : base(container)
        {
		}

		/// <summary>
		/// The gesture in progress. It is created in MouseDown or swapped in Holding, and cleared
		/// in MouseUp and MouseCancel. Null means no gesture, which is the condition for
		/// right-click and wheel handling.
		/// </summary>
		private ToolBehaviour behaviour;

        /// <summary>
        /// Fixed at MouseDown and used in MouseUp when the behaviour never activated. toSelect is
        /// null when the press hit nothing.
        /// </summary>
        private IDrawingElement toSelect;

        private SelectAction toSelectAction;

        private bool holdingExecuted;

        /// <summary>
        /// Assigning a different value runs Cleanup on the previous element; assigning the same
        /// instance does nothing. SwitchOff assigns null to release the last one.
        /// </summary>
        public SelectionElement SelectionElement
        {
            get
            {
                return selectionElement;
            }
            set
            {
                if (value != selectionElement)
                {
                    if (selectionElement != null)
                    {
                        selectionElement.Cleanup();
                    }
                    selectionElement = value;
                }
            }
        }
        private SelectionElement selectionElement;

        /// <summary>
        /// Checks only the flag matching the pointer type: with PanMode set to OnTouch, a touch
        /// drag may pan, but a mouse or pen drag returns false.
        /// </summary>
        private bool InBehaviourMask(MouseData data, BehaviourMask mask)
        {
            if (data.PointerType == Drawing.MousePointerType.Mouse && mask.HasFlag(BehaviourMask.OnMouse))
            {
                return true;
            }

            if (data.PointerType == MousePointerType.Pen && mask.HasFlag(BehaviourMask.OnPen))
            {
                return true;
            }

            if (data.PointerType == MousePointerType.Touch && mask.HasFlag(BehaviourMask.OnTouch))
            {
                return true;
            }

            return false;
        }

        private bool ActualSelectMany(MouseData data)
        {
            return data.ShiftPressed || SelectMany;
        }

        private bool ActualLassoMode(MouseData data)
        {
            return data.AltPressed || SelectByLasso;
        }

        private bool ActualCanPan(MouseData data)
        {
            return InBehaviourMask(data, PanMode);
        }

        private bool ActualCanRecognize(MouseData data)
        {
            return InBehaviourMask(data, RecognizeMode);
        }


        /// <summary>
        /// A subclass that returns true must also override CreateSpecialBehaviour, which otherwise
        /// throws.
        /// </summary>
        protected virtual bool SupportSpecialBehaviour => false;

        protected virtual ToolBehaviour CreateSpecialBehaviour()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only picks and prepares a behaviour; nothing changes until MouseMove or MouseUp.
        /// </summary>
        public override void MouseDown(MouseData data)
        {
            var selectMany = ActualSelectMany(data);
            var lassoMode = ActualLassoMode(data);

            var spacePressed = IsSpacePressed();

			// Collects elements within 6 units of the pointer. Ctrl takes the first result and
			// otherwise the last one; MouseRightButtonUp also uses the last as its pick.
			var hitTest = HitTestAll(data.Position, 6, false);

			toSelect = null;
			if (hitTest.Count > 0)
			{
				toSelect = data.CtrlPressed ? hitTest[0] : hitTest[hitTest.Count - 1];
			}

            // In lasso mode a hit is ignored, so the press goes to the empty-space branch.
            if (toSelect != null && !lassoMode)
            {
                if (selectMany)
                {
                    toSelectAction = SelectAction.SelectByXor;
                }
                else if ((data.CtrlPressed && !this.SelectionService.Selection.Contains(toSelect)) || !ContainsInSelectionAny(hitTest))
                {
                    toSelectAction = SelectAction.Select;
                }
                else
                {
                    toSelectAction = SelectAction.AlreadySelected;
                }

                // Space forces panning even over an element.
                if (spacePressed)
                {
                    behaviour = new PanToolBehaviour(this);
                }
                else if (ActualCanPan(data) && (toSelectAction == SelectAction.Select 
                    || (toSelectAction == SelectAction.SelectByXor && !this.SelectionService.Selection.Contains(toSelect))))
                {
                    behaviour = new PanToolBehaviour(this);
                }
                else if (ActualCanRecognize(data) && (toSelectAction == SelectAction.Select
                    || (toSelectAction == SelectAction.SelectByXor && !this.SelectionService.Selection.Contains(toSelect))))
                {
                    behaviour = new RecognizerToolBehaviour(this);
                }
                else if (SupportSpecialBehaviour && (toSelectAction == SelectAction.Select
                    || (toSelectAction == SelectAction.SelectByXor && !this.SelectionService.Selection.Contains(toSelect))))
                {
                    behaviour = CreateSpecialBehaviour();
                }
                else
                {
                    behaviour = new MoveSelectionToolBehaviour(this, toSelectAction, toSelect);
                }
            }
            else
            {
                if (selectByLasso)
                {
                    behaviour = new SelectLassoToolBehaviour(this, SelectMany, false);
                }
                else if (spacePressed || ActualCanPan(data))
                {
                    behaviour = new PanToolBehaviour(this);
                }
                else if (ActualCanRecognize(data))
                {
                    behaviour = new RecognizerToolBehaviour(this);
                }
                else if (SupportSpecialBehaviour)
                {
                    behaviour = CreateSpecialBehaviour();
                }
                else
                {
                    behaviour = new SelectLassoToolBehaviour(this, SelectMany, false);
                }
            }

			// Prepare runs for every new behaviour, so each one records the press position before
			// its first Move.
			behaviour.Prepare(data);
		}

		public override void MouseRightButtonUp(MouseData data)
		{
			// Skipped while a gesture is in progress. Right-clicking any member of an existing
			// selection keeps that selection; otherwise the topmost hit replaces it, and empty
			// space clears it before the menu opens.
			if (behaviour == null)
			{
				var hitTest = HitTestAll(data.Position, 6, false);
				if (hitTest.Count > 0)
				{
					if (!ContainsInSelectionAny(hitTest))
					{
                        this.SelectionService.Select(hitTest[hitTest.Count - 1], SelectionMode.Replace);
                    }
				}
				else
				{
                    this.SelectionService.Clear();
                }

				ShowContextMenu(data);
			}
		}

		public override void MouseMove(MouseData data)
		{
			// The switch adorner follows the pointer even when no behaviour is running.
			MoveSwitchAdorner(data.Position);

			if (behaviour != null)
			{
				behaviour.Move(data);
			}
		}

		public override void MouseUp(MouseData data)
        {
            if (behaviour != null)
            {
                behaviour.End(data);
                // An inactive behaviour means the pointer never passed its drag threshold, so the
                // release counts as a click and the action chosen in MouseDown is applied here.
                if (!behaviour.IsActive)
                {
                    if (toSelect == null)
                    {
                        this.SelectionService.Clear();
                    }
                    else
                    {
                        switch (toSelectAction)
                        {
                            case SelectAction.Select:
                                this.SelectionService.Select(toSelect, SelectionMode.Replace);
                                break;
                            case SelectAction.SelectByXor:
                                this.SelectionService.Select(toSelect, SelectionMode.Xor);
                                break;
                            // Clicking something already selected leaves the choice to
                            // DefaultAction, which may cycle through the stacked hits or open the
                            // editor.
                            case SelectAction.AlreadySelected:
                                DefaultAction(data);
                                break;
                        }
                    }
                }

                // Cleared after every release so the next MouseDown starts fresh, and so
                // MouseWheel and right-click are accepted again.
                behaviour = null;
            }

            HideSwitchAdorner();
			UpdatePageAdorner(data.Position + new Vector2D(25, -25));

        }

        public override void MouseCancel(MouseData data)
        {
            if (behaviour != null)
            {
                // Unlike MouseUp, no click selection is applied. The behaviour's own Cancel
                // decides what to undo or commit.
                behaviour.Cancel(data);
                behaviour = null;
                HideSwitchAdorner();
            }
        }

        public override void MouseWheel(MouseData data)
        {
            // The wheel is ignored during a gesture so the view cannot scroll or zoom under a
            // drag.
            if (behaviour == null)
            {
                base.MouseWheel(data);
            }
        }

        public override void Holding(MouseData data)
        {
			// A long press during a non-lasso gesture switches to lasso mode; a lasso gesture is
			// left running.
			if (behaviour != null && !(behaviour is SelectLassoToolBehaviour))
			{
				// The default ToolBehaviour.Cancel calls End, so an active move is finished and
				// committed, not rolled back.
				behaviour?.Cancel(data);

				// The holding flag makes the lasso open the context menu if the pointer is
				// released without dragging.
				behaviour = new SelectLassoToolBehaviour(this, SelectMany, true);
				behaviour.Prepare(data);

				switchAdorner = new SwitchModeAdorner(this.Container, data.Position);
				this.ViewModel.HighlightAdornerGroup.Adorners.Add(switchAdorner);

                // Vibration is optional and is skipped when no service is registered.
                Container.ResolveOptional<IVibrationService>()?.Vibrate();
            }
		}

		internal void MoveSwitchAdorner(Vector2D position)
		{
			if (switchAdorner != null)
			{
				switchAdorner.Position = position;
			}
		}

		private void HideSwitchAdorner()
		{
			if (switchAdorner != null)
			{
				this.ViewModel.HighlightAdornerGroup.Adorners.Remove(switchAdorner);
				switchAdorner = null;
			}
		}

		public override void KeyDown(KeyboardData data)
		{
			// Nudge step sizes: 10 by default, 1 with Shift and 20 with Ctrl. Shift wins when both
			// are held, so Ctrl+Shift+Left moves by (-1,0).
			double change = 10;
			if (data.ShiftPressed)
			{
				change = 1;
			}
			else if (data.CtrlPressed)
			{
				change = 20;
			}

			double x = 0;
			double y = 0;

			switch (data.Key)
			{
				case Key.Up:
					y = -change;
					data.Handled = true;
					break;
				case Key.Down:
					y = change;
					data.Handled = true;
					break;
				case Key.Left:
					x = -change;
					data.Handled = true;
					break;
				case Key.Right:
					x = change;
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

			// Only the arrow keys set x or y, so the other keys never reach the move code.
			if (x != 0 || y != 0)
			{
				if (!this.SelectionService.IsEmpty)
				{
					// One transaction covers the whole nudge, so moving several selected elements
					// is recorded as a single change.
					ChangeTracker.BeginTransaction();

                    foreach (var element in this.SelectionService.Selection)
					{
						// A move behaviour is resolved for each element, and each one runs its own
						// Start, Move and End transform sequence.
						var moveBehaviour = this.Container.Resolve<IMoveBehaviour>(element);

						moveBehaviour.StartTransform();
						moveBehaviour.Move(new Vector2D(x, y));
						moveBehaviour.EndTransform();
                    }

					ChangeTracker.CommitTransaction();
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

		public override void TextInput(string text)
        {
			// Typing a letter or digit opens the primary selection's editor with that text as its
			// start text. Other characters and empty input are ignored.
			if (text.Length > 0 && char.IsLetterOrDigit(text[0]))
			{
				ShowEditor(text);
            }
		}

		/// <summary>
		/// SwitchOn and SwitchOff pair their subscriptions. ViewService.Tool calls SwitchOff on the
		/// old tool before SwitchOn on the new one, so only the active tool reacts to selection
		/// changes.
		/// </summary>
		internal protected override void SwitchOn()
        {
            base.SwitchOn();

            UpdateAdorners();
            this.SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            ChangeTracker.StateChanged += ChangeTracker_StateChanged;
        }

        private void ChangeTracker_StateChanged(object sender, EventArgs e)
        {
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            UpdateAdorners();
        }

        /// <summary>
        /// Unsubscribes before clearing SelectionElement and the adorners, so the teardown triggers
        /// no further adorner rebuild.
        /// </summary>
        internal protected override void SwitchOff()
        {
            this.SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
            ChangeTracker.StateChanged -= ChangeTracker_StateChanged;
            SelectionElement = null;
            HideAdorners();
            base.SwitchOff();
        }

        private bool ContainsInSelectionAny(IEnumerable<IDrawingElement> elements)
        {
            // True if any of the given elements is currently selected; an empty hit list gives
            // false.
            return elements.Any(el => this.SelectionService.Selection.Contains(el));
        }

        /// <summary>
        /// Escape moves the selection up one level when the primary element's parent is an IGroup.
        /// Otherwise it clears the selection, and it does nothing when the selection is already
        /// empty.
        /// </summary>
        private void SelectParent()
        {
            if (!this.SelectionService.IsEmpty)
            {
                var primary = this.SelectionService.PrimarySelection as IDrawingElement;

                if (primary != null && primary.Parent is IGroup)
                {
                    this.SelectionService.Select(primary.Parent, SelectionMode.Replace);
                }
                else
                {
                    this.SelectionService.Clear();
                }
            }
        }

        /// <summary>
        /// Opens the editor for the primary selection without start text, and does nothing when the
        /// primary selection is missing or is not an IDrawingElement.
        /// </summary>
        public override void ShowEditor()
        {
            var primary = this.SelectionService.PrimarySelection as IDrawingElement;

            if (primary != null)
            {
                ShowEditor(primary, null);
            }
        }

        private void ShowEditor(string startText)
        {
            var primary = this.SelectionService.PrimarySelection as IDrawingElement;

            if (primary != null)
            {
                ShowEditor(primary, startText);
            }
        }

		protected  void ShowEditor(IDrawingElement element, string startText)
		{
			// The editor is whatever IDesignTimeBehaviour the container resolves for this element.
			var behaviour = this.Container.Resolve<IDesignTimeBehaviour>(element);
			behaviour.ShowEditor(startText);
		}

		/// <summary>
		/// Runs on a click over something already selected. It cycles through the hits, taken in
		/// reverse order, and when the chosen element is already selected it opens that element's
		/// editor.
		/// </summary>
		protected virtual void DefaultAction(MouseData data)
        {
            var hitTest = HitTestAll(data.Position, 6, false).Reverse().ToList();

            if (hitTest.Count == 0)
            {
                return;
            }

            var primary = this.SelectionService.PrimarySelection as IDrawingElement;

            // IndexOf returns -1 for a primary element not under the pointer, which gives 0. With
            // reversed hits [A,B,C]: primary B picks C; primary C gives 3, which is clamped to 2
            // and picks C again, so the editor opens; primary absent picks A.
            int index = primary == null ? 0 : hitTest.IndexOf(primary) + 1;
            var element = hitTest[Math.Min(index, hitTest.Count - 1)];

            if (element != null)
            {
                if (!this.SelectionService.Selection.Contains(element))
                {
                    this.SelectionService.Select(element, SelectionMode.Replace);
                }
                else
                {
                    ShowEditor(element, null);
                }
            }
        }

        protected internal virtual void ShowContextMenu(MouseData data)
        {
            // Shows the smart-tag popup at the pointer with a new, empty item list. The lasso
            // behaviour calls this method after a long press.
            var nativeToolWindow = this.Container.Resolve<ISmartTagExecutor>();

            List<SmartTagItem> tags = new List<SmartTagItem>();

            nativeToolWindow.ShowSmartTagsPopup(tags, data.Position);
        }

        private void UpdateAdorners()
        {
            // Adorners are shown only when the selection is not empty and every item can be
            // treated as an IDrawingElement; otherwise the adorner group is cleared.
            if (!this.SelectionService.IsEmpty && this.SelectionService.IsAssignable(typeof(IDrawingElement)))
            {
                // A new SelectionElement is built on every change, and its setter cleans up the
                // previous one.
                SelectionElement = new SelectionElement(this.SelectionService.Selection.Cast<IDrawingElement>());
                // One element gets the adorners its own provider supplies. Several elements share
                // the generic resize, rotate, delete, move-clone and smart-tag set around the
                // combined SelectionElement.
                if (this.SelectionService.Selection.Count == 1)
                {
                    ShowElementsAdorners();
                }
                else
                {
                    ShowSelectionAdorners();
                }
            }
            else
            {
                HideAdorners();
            }
        }

        private void ShowElementsAdorners()
        {
            var adorners = new List<Adorner>();

            var element = this.SelectionService.PrimarySelection as IDrawingElement;
            var adornersProvider = this.Container.Resolve<IAdornersProvider>(element);

			adornersProvider.GetAdorners(adorners);

            ShowAdorners(adorners);
        }

        private void ShowSelectionAdorners()
        {
            var adorners = new List<Adorner>();

            ResizeAdorner.CreateResizeAdorners(adorners, SelectionElement, this.Container);
            adorners.Add(new RotateAdorner(this.Container, SelectionElement));
            adorners.Add(new DeleteAdorner(this.Container, SelectionElement, false));
            adorners.Add(new MoveCloneAdorner(this.Container, SelectionElement, false));
            adorners.Add(new SmartTagAdorner(this.Container, SelectionElement, false));

            ShowAdorners(adorners);
        }

        private void ShowAdorners(IEnumerable<Adorner> adorners)
        {
            // Clearing first makes each call replace the group's contents instead of adding to
            // them.
            this.ViewModel.AdornerGroup.Adorners.Clear();
            foreach (var adorner in adorners)
            {
                this.ViewModel.AdornerGroup.Adorners.Add(adorner);
            }
        }

        private void HideAdorners()
        {
            this.ViewModel.AdornerGroup.Adorners.Clear();
        }

        private void UpdatePageAdorner(Vector2D pos)
        {
        }

        private void ShowGlobalSmartTagAdorner(Vector2D pos)
        {
            var adorners = new List<Adorner>();

            globalSmartTagAdorner = new GlobalSmartTagAdorner(this.Container, this.ViewModel.GetRootElement(), pos);
            adorners.Add(globalSmartTagAdorner);

            ShowAdorners(adorners);
        }

        /// <summary>
        /// Clears the whole adorner group, so selection adorners disappear along with the global
        /// smart tag.
        /// </summary>
        internal void HideGlobalSmartTagAdorner()
        {
            HideAdorners();
        }

        private GlobalSmartTagAdorner globalSmartTagAdorner;

        private SwitchModeAdorner switchAdorner;

        /// <summary>
        /// Tab selects the next sibling in the parent's Elements and wraps around. With three
        /// siblings and the primary at index 2, (2+1) % 3 gives 0. A parent with only one element
        /// leaves the selection as it is.
        /// </summary>
        private void SelectNextShape()
        {
            var primary = this.SelectionService.PrimarySelection as IDrawingElement;

            if (primary != null)
            {
                var group = primary.Parent;
                if (group.Elements.Count > 1)
                {
                    int index = (group.Elements.IndexOf(primary) + 1) % group.Elements.Count;
                    var element = group.Elements[index];
                    this.SelectionService.Select(element, SelectionMode.Replace);
                }
            }
        }

        /// <summary>
        /// The view takes part in hit testing only when panning is enabled for at least one pointer
        /// type.
        /// </summary>
        public override bool IsViewHitTestVisible => PanMode != BehaviourMask.None;
    }
}
