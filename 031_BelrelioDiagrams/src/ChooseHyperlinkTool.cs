/*
 * Lets the user pick a drawing element to serve as the hyperlink target for a set of elements
 * supplied earlier. SetObjectsToEdit fills the edit list, and each gesture creates a
 * ChooseHyperlinkToolOperation that receives that list together with PreviousTool. A click
 * hit-tests the pointer and resolves the outward element. In one transaction it clears each listed
 * element's plain Hyperlink and points its HyperlinkElement at the hit element, then hands control
 * back to PreviousTool.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
    public class ChooseHyperlinkTool : BasicTool
    {
        public ChooseHyperlinkTool(IContainer container) : base(container)
        {
        }

        public Belrelio.Drawing.Tool PreviousTool { get; set; }

        /// <summary>
        /// Elements whose hyperlink will be redirected; null until SetObjectsToEdit runs.
        /// </summary>
        private List<ISupportHyperlink> elements;

        public void SetObjectsToEdit(IEnumerable<ISupportHyperlink> elements)
        {
            // Takes a snapshot of the sequence into a new list, so later changes to the caller's
            // collection do not alter the edit set.
            this.elements = new List<ISupportHyperlink>(elements);
        }

        protected override Handle GetOperationHandle(MouseData data)
        {
            // A fresh operation per gesture captures the list as it is now; a later
            // SetObjectsToEdit replaces the field but not the list an existing operation already
            // holds.
            return new ChooseHyperlinkToolOperation(Container, PreviousTool, this.elements);
        }

        public class ChooseHyperlinkToolOperation : OperationHandle
        {
            private List<ISupportHyperlink> elements;
            public ChooseHyperlinkToolOperation(IContainer container, Tool previousTool, List<ISupportHyperlink> elements) : base(container)
            {
                PreviousTool = previousTool;
                this.elements = elements;
            }

            public Tool PreviousTool { get; set; }

            public override void DrawOverlay(IDrawingContext context)
            {
            }

            protected override void OnClick(MouseData data)
            {
                var root = ViewModel.HitTest(ViewModel.ToModel(data.Position));
                // Outward turns the raw hit result into the element to link to; a click on empty
                // space yields null and changes nothing, leaving this tool active.
                var newElement = DrawingTreeUtilities.Outward(root);
                if (newElement != null)
                {
                    // The transaction groups all element updates into a single change.
                    ChangeTracker.BeginTransaction();
                    foreach (var element in this.elements)
                    {
                        // Clearing the plain Hyperlink first means the element link is the only
                        // link left on each element.
                        element.Hyperlink = Hyperlink.Empty;
                        element.HyperlinkElement = newElement;
                    }
                    ChangeTracker.CommitTransaction();
                    // PreviousTool is reactivated only after a successful pick.
                    if (PreviousTool != null)
                        PreviousTool.IsActive = true;
                }
            }
        }
    }
}
