/*
 * Copies style from one picked element to others. After the tool is switched on, the first click
 * or tap on a styled element records it as the source. Each later hit copies the source's style
 * onto the hit element inside one change-tracker transaction. The Apply flags choose between
 * copying the whole style and copying only the fill, stroke, text-fill and text parts. On touch
 * input, a drag past a small radius pans the view instead, and a release that ends a pan applies
 * nothing.
 */
namespace Belrelio.Drawing
{
    public class EyedropperTool : ManipulationTool
    {
        /// <summary>
        /// While true, the next hit element becomes the source; it is set on SwitchOn and cleared
        /// once a source is picked.
        /// </summary>
        private bool selectSourceMode;
        private EyedropperToolMode mode;
        /// <summary>
        /// Element under the pointer at the last press, or null when nothing styled was hit.
        /// </summary>
        private StyledAutomated element;
        /// <summary>
        /// Style donor; it stays set across presses until another source is picked.
        /// </summary>
        private StyledAutomated source;
        /// <summary>
        /// Pointer position at the previous pan step; each pan delta is measured from it.
        /// </summary>
        private Vector2D panPos;
        private Vector2D startPos;

        /// <summary>
        /// Distance a touch must travel from startPos before the gesture turns into a pan.
        /// </summary>
        private const double moveRadius = 7.0;

        private bool applyWholeStyle = true;
        private bool applyFill = true;
        private bool applyStroke = true;
        private bool applyTextFill = true;
        private bool applyTextProperties = true;

        public EyedropperTool(IContainer container)
            : base(container)
        {
        }

        public bool SelectSourceMode
        {
            get
            {
                return this.selectSourceMode;
            }
            set
            {
                if (this.selectSourceMode != value)
                {
                    this.selectSourceMode = value;
                    this.RaisePropertyChanged("SelectSourceMode");
                }
            }
        }
        
        public bool ApplyWholeStyle
        {
            get
            {
                return this.applyWholeStyle;
            }
            set
            {
                if (this.applyWholeStyle != value)
                {
                    this.applyWholeStyle = value;
                    this.RaisePropertyChanged("ApplyWholeStyle");
                }
            }
        }

        public bool ApplyFill
        {
            get
            {
                return this.applyFill;
            }
            set
            {
                if (this.applyFill != value)
                {
                    this.applyFill = value;
                    this.RaisePropertyChanged("ApplyFill");
                }
            }
        }

        public bool ApplyStroke
        {
            get
            {
                return this.applyStroke;
            }
            set
            {
                if (this.applyStroke != value)
                {
                    this.applyStroke = value;
                    this.RaisePropertyChanged("ApplyStroke");
                }
            }
        }

        public bool ApplyTextFill
        {
            get
            {
                return this.applyTextFill;
            }
            set
            {
                if (this.applyTextFill != value)
                {
                    this.applyTextFill = value;
                    this.RaisePropertyChanged("ApplyTextFill");
                }
            }
        }

        public bool ApplyTextProperties
        {
            get
            {
                return this.applyTextProperties;
            }
            set
            {
                if (this.applyTextProperties != value)
                {
                    this.applyTextProperties = value;
                    this.RaisePropertyChanged("ApplyTextProperties");
                }
            }
        }

        public override void MouseDown(MouseData data)
        {
            // Uses a hit radius of 6.0; the cast yields null for any hit that is not
            // StyledAutomated, which ExecuteTool treats as a miss.
            this.element = HitTest(data.Position, 6.0) as StyledAutomated;

            // Only touch can start a pan; mouse input stays in None, so its moves do nothing.
            this.mode = data.PointerType == MousePointerType.Touch ? EyedropperToolMode.ReadyToPan : EyedropperToolMode.None;

            this.startPos = data.Position;
            this.panPos = data.Position;
        }

        public override void MouseMove(MouseData data)
        {
            if (this.mode == EyedropperToolMode.ReadyToPan)
            {
                // start pan only if it is touch and we crossed move limit
                if ((this.startPos - data.Position).Length > moveRadius)
                {
                    this.mode = EyedropperToolMode.Pan;
                    ViewModel.StartViewManipulation(false);
                }
            }

            if (this.mode == EyedropperToolMode.Pan)
            {
                // Pans by the step since the last move, not since the press. For example, from a
                // press at (0,0), moves to (10,0) and then (15,0) pan by (10,0) and then (5,0).
                ViewModel.PanView(data.Position - panPos);
                panPos = data.Position;
            }
        }

        public override void MouseUp(MouseData data)
        {
            if (this.mode == EyedropperToolMode.Pan)
            {
                this.mode = EyedropperToolMode.None;
                ViewModel.EndViewManipulation();
            }
            else
            {
                // Any release that did not end a pan runs the tool, including a touch that stayed
                // within moveRadius.
                ExecuteTool();
            }
        }

        void ExecuteTool()
        {
            if (this.element != null)
            {
                if (SelectSourceMode)
                {
                    // Picking a source applies nothing; the next hit is the first target.
                    source = element;
                    SelectSourceMode = false;
                }
                else if (source != null)
                {
                    Apply();
                }
            }
        }

        private void Apply()
        {
            ChangeTracker.BeginTransaction();

            if (ApplyWholeStyle)
            {
                StyleHelper.CopyStyle(source, element);
            }
            else
            {
                // ApplyInterface acts as a filter that decides, for each style interface, whether
                // that part is copied.
                StyleHelper.CopyStyleElements(source, element, ApplyInterface);
            }

            ChangeTracker.CommitTransaction();
        }

        private bool ApplyInterface(System.Type interfaceType)
        {
            if (interfaceType == typeof(ISupportFill))
                return ApplyFill;

            if (interfaceType == typeof(ISupportStroke))
                return ApplyStroke;

            // Text fill and text background share the ApplyTextFill switch.
            if (interfaceType == typeof(ISupportTextFill) || interfaceType == typeof(ISupportTextBackground))
                return ApplyTextFill;

            if (interfaceType == typeof(ISupportText))
                return ApplyTextProperties;

            // Interfaces not listed here are never copied in partial mode.
            return false;
        }

        protected internal override void SwitchOn()
        {
            base.SwitchOn();

            // Switching the tool on always starts by asking for a new source.
            SelectSourceMode = true;
        }
    }
}
