using System.Collections.Generic;
using System.Linq.Expressions;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Lets the user choose the element to hyperlink to
    /// </summary>
    public class ChooseHyperlinkTool : BasicTool
    {
        private List<ISupportHyperlink> elements;

        /// <summary>
        /// Initializes a new instance of the ChooseHyperlinkTool type
        /// </summary>
        public ChooseHyperlinkTool(IContainer container) : base(container)
        {
            
        }

        /// <summary>
        /// Gets or sets the previous tool
        /// </summary>
        public Tool PreviousTool { get; set; }

        /// <summary>
        /// Sets the objects to edit
        /// </summary>
        /// <param name="elements">The element to edit</param>
        public void SetObjectsToEdit(IEnumerable<ISupportHyperlink> elements)
        {
            // The list copies the input, so later changes to the caller's sequence do not affect
            // the operation. A null argument makes the List constructor throw.
            this.elements = new List<ISupportHyperlink>(elements);
        }

        /// <summary>
        /// Gets the operation handle
        /// </summary>
        protected override Handle GetOperationHandle(MouseData data)
        {
            // Each operation gets the current element list and previous tool. Values set after
            // this call do not reach an operation already created.
            return new ChooseHyperlinkToolOperation(Container, PreviousTool, elements);
        }

        /// <summary>
        /// Represents the handle for the hyperlink choosing operation
        /// </summary>
        public class ChooseHyperlinkToolOperation : OperationHandle
        {
            private List<ISupportHyperlink> elements;

            /// <summary>
            /// Initializes the ChooseHyperlinkToolOperation type
            /// </summary>
            public ChooseHyperlinkToolOperation(IContainer container, Tool previousTool, List<ISupportHyperlink> elements) : base(container)
            {
                
                this.PreviousTool = previousTool;
                this.elements = elements;
            }

            /// <summary>
            /// Gets the previous tool
            /// </summary>
            public Tool PreviousTool { get; set; }
            
            /// <summary>
            /// Draws no overlay
            /// </summary>
            public override void DrawOverlay(IDrawingContext context)
            {
            }

            /// <summary>
            /// Called on a mouse click
            /// </summary>
            protected override void OnClick(MouseData data)
            {
                // A click that hits no element does nothing: no link is set and the previous tool
                // is not restored.
                var element = ViewModel.HitTest(ViewModel.ToModel(data.Position)).Outward();
                if (element != null)
                {
                    // All link changes go into one transaction so they are committed together.
                    ChangeTracker.BeginTransaction();
                    foreach (var e in elements)
                    {
                        // The plain hyperlink is cleared so the chosen element becomes the only
                        // link target.
                        e.Hyperlink = Hyperlink.Empty;
                        e.HyperlinkElement = element;
                    }
                    ChangeTracker.CommitTransaction();
                    // Control returns to the previous tool only after a successful choice. If none
                    // is set, this tool stays active.
                    if (PreviousTool != null)
                    {
                        PreviousTool.IsActive = true;
                    }
                }
            }
        }
    }
}
