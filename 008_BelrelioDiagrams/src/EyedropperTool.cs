/*
 * Copies style from one picked element onto others under the pointer. The tool alternates between
 * two operations: SelectSourceOperation stores a source element on the tool, and ApplyOperation
 * paints that source's style onto each element a drag passes over. SwitchOn always starts in
 * picking mode, and a pick that hits any element switches to painting. The Apply flags decide
 * whether the whole style is copied or only chosen parts.
 */
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
    public class EyedropperTool : Drawing.BasicTool
    {
        /// <summary>
        /// When true, the next gesture picks a source instead of painting. SwitchOn sets it, and
        /// any hit during a pick clears it.
        /// </summary>
        bool selectSourceMode;
        /// <summary>
        /// Shared by both nested operations. It is null until a pick succeeds. It is also null
        /// after a pick that hit an element which is not StyledAutomated.
        /// </summary>
        StyledAutomated source;
        /// <summary>
        /// When true, Apply copies the complete style and the four per-part flags below are not
        /// consulted.
        /// </summary>
        bool applyWholeStyle = true;
        bool applyFill = true;
        bool applyStroke = true;
        bool applyTextFill = true;
        bool applyTextProperties = true;

         public EyedropperTool(IContainer container) : base(container)
        {
            ChangeTracker = container.Resolve<Drawing.ChangeTracker>();
        }

        public Drawing.ChangeTracker ChangeTracker { get; }

        /// <summary>
        /// The operation is chosen per gesture from the current mode, so changing SelectSourceMode
        /// between gestures switches between picking and painting.
        /// </summary>
        protected override Drawing.Handle GetOperationHandle(Drawing.MouseData data)
        {
            if (SelectSourceMode)
            {
                return new SelectSourceOperation(Container, this);
            }
            else
            {
                return new ApplyOperation(Container, this);
            }
        }

        /// <summary>
        /// Like the flag properties below, this raises a change notification only when the value
        /// differs, so writing the same value again notifies nothing.
        /// </summary>
        public bool SelectSourceMode { get => selectSourceMode; set
            {
                if(selectSourceMode != value)
                {
                    selectSourceMode = value;
                    RaisePropertyChanged(nameof(SelectSourceMode));
                }
            }
        }

        public bool ApplyWholeStyle
        {
            get => applyWholeStyle; set
            {
                if(applyWholeStyle != value)
                {
                    applyWholeStyle = value;
                    RaisePropertyChanged(nameof(ApplyWholeStyle));
                }
            }
        }

        public bool ApplyFill
        {
            get => applyFill; set
            {
                if (applyFill != value)
                {
                    applyFill = value;
                    RaisePropertyChanged(nameof(ApplyFill));
                }
            }
        }

        public bool ApplyStroke
        {
            get => applyStroke; set
            {
                if (applyStroke != value)
                {
                    applyStroke = value;
                    RaisePropertyChanged(nameof(ApplyStroke));
                }
            }
        }

        public bool ApplyTextFill
        {
            get => applyTextFill; set
            {
                if (applyTextFill != value)
                {
                    applyTextFill = value;
                    RaisePropertyChanged(nameof(ApplyTextFill));
                }
            }
        }

        public bool ApplyTextProperties
        {
            get => applyTextProperties; set
            {
                if (applyTextProperties != value)
                {
                    applyTextProperties = value;
                    RaisePropertyChanged(nameof(ApplyTextProperties));
                }
            }
        }

        /// <summary>
        /// Copies from source to one element inside its own change-tracker transaction. For a
        /// partial copy, ApplyInterface filters each style interface.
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
                StyleHelper.CopyStyleElements(source, element, ApplyInterface);
            }
            ChangeTracker.CommitTransaction();            
        }

        /// <summary>
        /// Filter passed to CopyStyleElements that maps each style interface to its flag. For
        /// example, ISupportTextBackground follows ApplyTextFill. Any interface not listed returns
        /// false, so it is not copied.
        /// </summary>
        private bool ApplyInterface(System.Type interfaceType)
        {
            if (interfaceType == typeof(Drawing.ISupportFill))
                return ApplyFill;
            if (interfaceType == typeof(Drawing.ISupportStroke))
                return ApplyStroke;
            if (interfaceType == typeof(Drawing.ISupportTextFill) || interfaceType == typeof(Drawing.ISupportTextBackground))
                return ApplyTextFill;
            if (interfaceType == typeof(Drawing.ISupportText))
                return ApplyTextProperties;
            return false;
        }

        public override void SwitchOn()
        {
            base.SwitchOn();
            // Every activation begins by picking a fresh source.
            SelectSourceMode = true;
        }

        class SelectSourceOperation : Drawing.OperationHandle
        {
            public SelectSourceOperation(IContainer container, EyedropperTool tool) : base(container)
            {
                Tool = tool;
            }

            EyedropperTool Tool { get; }

            protected override void OnPointerDown(Drawing.MouseData data)
            {
                SelectSource(data);                
            }

            private void SelectSource(Drawing.MouseData data)
            {
                var element = ViewModel.HitTest(ViewModel.ToModel(data.Position)).Inward();
                // A miss leaves both mode and source unchanged. Any hit ends picking mode, even
                // when the cast below yields null.
                if(element != null)
                {
                    Tool.source = element as StyledAutomated;
                    Tool.SelectSourceMode = false;
                }                
            }

            /// <summary>
            /// Moves repeat the pick, so while this operation receives moves, the last element hit
            /// becomes the source.
            /// </summary>
            protected override void OnPointerMove(Drawing.MouseData data)
            {
                SelectSource(data);
            }

            public override void DrawOverlay(Drawing.IDrawingContext context)
            {
                
            }
        }

        class ApplyOperation : Drawing.OperationHandle
        {
            /// <summary>
            /// Holds the elements already painted in the current drag, so passing over one again
            /// does not copy onto it twice. A new set is created on each pointer down.
            /// </summary>
            HashSet<StyledAutomated> applyList;

            public ApplyOperation(IContainer container, EyedropperTool tool) : base(container)
            {
                Tool = tool;
            }

            EyedropperTool Tool { get; }

            protected override void OnPointerDown(Drawing.MouseData data)
            {                
                applyList = new HashSet<StyledAutomated>();                
                // The whole drag is one transaction: it is committed on pointer up and rolled back
                // on cancel, so all elements painted in it are undone together.
                ChangeTracker.BeginTransaction();
                Apply(data);
            }

            private void Apply(Drawing.MouseData data)
            {
                // Without a source the drag paints nothing, but the transaction is still opened
                // and closed.
                if (Tool.source != null)
                {                    
                    var element = ViewModel.HitTest(ViewModel.ToModel(data.Position)).Inward();
                    var sa = element as StyledAutomated;
                    if (sa != null &&  !applyList.Contains(sa))
                    {
                        applyList.Add(sa);
                        Tool.Apply(sa);
                    }
                }
            }

            protected override void OnPointerMove(Drawing.MouseData data)
            {
                Apply(data);
            }

            protected override void OnPointerUp(Drawing.MouseData data)
            {
                
                ChangeTracker.CommitTransaction();
            }

            protected override void OnPointerCancel(Drawing.MouseData data)
            {                                
                ChangeTracker.RollbackTransaction();
            }

            public override void DrawOverlay(Drawing.IDrawingContext context)
            {

            }
        }
    }
}
