/*
 * Copies style from a source element onto other elements in two phases. SwitchOn puts the tool in
 * SelectSourceMode, where pointer down or move hit-tests an element, stores it as the source and
 * leaves that mode. Outside that mode each gesture runs an ApplyOperation that styles every
 * distinct element under the pointer path, inside one transaction opened at pointer down. The
 * flags choose between copying the whole style and copying only the fill, stroke, text fill and
 * background, or text properties.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Tool to copy styles from one element to another
    /// </summary>
    public class EyedropperTool : BasicTool
    {
        /// <summary>
        /// Option to change the tool operation mode. 
        /// Possible values:
        /// true - tool is waiting for source element selection;
        /// false - tool is copy style of source element to the target element(s)
        /// </summary>
        private bool selectSourceMode = false;

        /// <summary>
        /// Source element which style will be copied
        /// </summary>
        private StyledAutomated source;

        public EyedropperTool(IContainer container) : base(container)
        {
            ChangeTracker = container.Resolve<ChangeTracker>();
        }

        public ChangeTracker ChangeTracker { get; }

        /// <summary>
        /// The mode is read once per gesture, so flipping it mid-gesture affects only the next one.
        /// </summary>
        protected override Handle GetOperationHandle(MouseData data)
        {
            //tool operation depends from tool mode
            if (SelectSourceMode)
            {
                return new SelectSourceOperation(Container, this);
            }
            else
            {
                return new ApplyOperation(Container, this);
            }
        }

        public bool SelectSourceMode
        {
            get => this.selectSourceMode;
            set
            {
                // This setter and the flag setters below raise PropertyChanged only when the value
                // actually changes.
                if (this.selectSourceMode != value)
                {
                    this.selectSourceMode = value;
                    this.RaisePropertyChanged(nameof(SelectSourceMode));
                }
            }
        }

        /// <summary>
        /// When this option is active the entire styles will be applied to the target elements
        /// </summary>
        private bool applyWholeStyle = true;

        public bool ApplyWholeStyle
        {
            get => this.applyWholeStyle;
            set
            {
                if (this.applyWholeStyle != value)
                {
                    this.applyWholeStyle = value;
                    this.RaisePropertyChanged(nameof(ApplyWholeStyle));
                }
            }
        }

        private bool applyFill = true;

        public bool ApplyFill
        {
            get => this.applyFill;
            set
            {
                if (this.applyFill != value)
                {
                    this.applyFill = value;
                    this.RaisePropertyChanged(nameof(ApplyFill));
                }
            }
        }

        private bool applyStroke = true;

        public bool ApplyStroke
        {
            get => this.applyStroke;
            set
            {
                if (this.applyStroke != value)
                {
                    this.applyStroke = value;
                    this.RaisePropertyChanged(nameof(ApplyStroke));
                }
            }
        }

        private bool applyTextFill = true;

        public bool ApplyTextFill
        {
            get => this.applyTextFill;
            set
            {
                if (this.applyTextFill != value)
                {
                    this.applyTextFill = value;
                    this.RaisePropertyChanged(nameof(ApplyTextFill));
                }
            }
        }

        private bool applyTextProperties = true;

        public bool ApplyTextProperties
        {
            get => this.applyTextProperties;
            set
            {
                if (this.applyTextProperties != value)
                {
                    this.applyTextProperties = value;
                    this.RaisePropertyChanged(nameof(ApplyTextProperties));
                }
            }
        }

        /// <summary>
        /// Opens its own transaction, which during an ApplyOperation drag sits inside the one
        /// opened at pointer down.
        /// </summary>
        private void Apply(StyledAutomated element)
        {
            ChangeTracker.BeginTransaction();

            if (ApplyWholeStyle)
            {
                StyleHelper.CopyStyle(source, element);
            }
            else
            {
                // ApplyInterface acts as a filter that decides, per style interface type, whether
                // that part is copied.
                StyleHelper.CopyStyleElements(source, element, ApplyInterface);
            }

            ChangeTracker.CommitTransaction();
        }

        /// <summary>
        /// Text fill and text background share the ApplyTextFill flag; any unlisted interface type
        /// returns false and is not copied.
        /// </summary>
        private bool ApplyInterface(Type interfaceType)
        {
            if (interfaceType == typeof(ISupportFill))
                return this.ApplyFill;
            else if (interfaceType == typeof(ISupportStroke))
                return this.ApplyStroke;
            else if (interfaceType == typeof(ISupportTextFill) || interfaceType == typeof(ISupportTextBackground))
                return this.ApplyTextFill;
            else if (interfaceType == typeof(ISupportText))
                return this.ApplyTextProperties;
            return false;
        }

        public override void SwitchOn()
        {
            base.SwitchOn();
            // Set after base.SwitchOn so each activation begins by picking a source.
            this.SelectSourceMode = true;
        }

        private class SelectSourceOperation : OperationHandle
        {
            public SelectSourceOperation(IContainer container, EyedropperTool tool) : base(container)
            {
                Tool = tool;
            }

            private EyedropperTool Tool { get; }

            protected override void OnPointerDown(MouseData data)
            {
                this.SelectSource(data);
            }

            private void SelectSource(MouseData data)
            {
                var root = ViewModel.HitTest(ViewModel.ToModel(data.Position));
                // Inward resolves the hit result to the innermost element rather than its outer
                // container.
                var newElement = DrawingTreeUtilities.Inward(root);
                if (newElement != null)
                {
                    // A hit element that is not StyledAutomated still ends source mode but leaves
                    // source null, so later apply gestures change nothing.
                    Tool.source = newElement as StyledAutomated;
                    Tool.SelectSourceMode = false;
                }
            }


            /// <summary>
            /// The gesture keeps re-picking while it lasts, so the element under the pointer at the
            /// last move or press becomes the source.
            /// </summary>
            protected override void OnPointerMove(MouseData data)
            {
                this.SelectSource(data);
            }


            public override void DrawOverlay(IDrawingContext context)
            { }
        }

        private class ApplyOperation : OperationHandle
        {
            /// <summary>
            /// Elements already styled in this gesture; dragging back and forth over one element
            /// applies the style once.
            /// </summary>
            private HashSet<StyledAutomated> applyList;

            public ApplyOperation(IContainer container, EyedropperTool tool) : base(container)
            {
                Tool = tool;
            }

            private EyedropperTool Tool { get; }

            protected override void OnPointerDown(MouseData data)
            {
                this.applyList = new HashSet<StyledAutomated>();
                // This outer transaction spans the whole drag: pointer up commits it as one
                // change, and cancel rolls back every element styled in the drag.
                ChangeTracker.BeginTransaction();
                Apply(data);
            }

            private void Apply(MouseData data)
            {
                // With no source chosen, apply gestures touch nothing.
                if (Tool.source != null)
                {
                    var root = ViewModel.HitTest(ViewModel.ToModel(data.Position));
                    // The pattern match skips hits that are not StyledAutomated, and the set check
                    // skips repeats.
                    if (DrawingTreeUtilities.Inward(root) is StyledAutomated element && !this.applyList.Contains(element))
                    {
                        this.applyList.Add(element);
                        Tool.Apply(element);
                    }
                }
            }


            protected override void OnPointerMove(MouseData data)
            {
                Apply(data);
            }


            protected override void OnPointerUp(MouseData data)
            {
                ChangeTracker.CommitTransaction();
            }

            protected override void OnPointerCancel(MouseData data)
            {
                ChangeTracker.RollbackTransaction();
            }

            public override void DrawOverlay(IDrawingContext context)
            { }
        }
    }
}
