/*
 * Keeps a SelectionElement wrapping the current selection whenever it holds drawing elements, and
 * builds the matching adorners on demand. Each selection change replaces the wrapper and empties
 * the shared adorner group. The next read of SelectionAdorner refills it, so adorners are built
 * lazily, once per wrapper.
 */
using System;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
    public class SelectionBehaviourService
    {
        private AdornerGroup selectionAdorner;

        public SelectionBehaviourService(IContainer container)
        {
            Container = container;
            SelectionService = container.Resolve<SelectionService>();
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;

            selectionAdorner = new AdornerGroup(Container);
        }

        void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            // Non-empty selections that IsAssignable accepts for IDrawingElement get a fresh
            // wrapper. Any other selection leaves none, so SelectionAdorner stays empty.
            if (!SelectionService.IsEmpty
                && SelectionService.IsAssignable(typeof(IDrawingElement)))
            {
                SelectionElement = new SelectionElement(SelectionService.Selection.Cast<IDrawingElement>());
            }
            else
            {
                SelectionElement = null;
            }
        }

        public IContainer Container { get; }

        public SelectionService SelectionService { get; }

        private SelectionElement selectionElement;

        public SelectionElement SelectionElement
        {
            get
            {
                return selectionElement;
            }
            private set
            {
                // Replacing the wrapper cleans up the old one and clears adorners built for it;
                // assigning the current value does nothing.
                if (value != selectionElement)
                {
                    if (selectionElement != null)
                    {
                        selectionElement.Cleanup();
                    }
                    selectionElement = value;
                    selectionAdorner.Adorners.Clear();
                }
            }
        }

        public AdornerGroup SelectionAdorner
        {
            get
            {
                // Adorners are built only when the group is empty and a wrapper exists. A single
                // element asks its own IAdornersProvider, while a multi-selection gets a fixed set
                // of resize, rotate, delete, move-clone, move and smart-tag adorners around the
                // wrapper.
                if (selectionAdorner.Adorners.Count == 0 && selectionElement != null)
                {
                    if (SelectionService.Selection.Count == 1)
                    {
                        IDrawingElement element = SelectionService.PrimarySelection as IDrawingElement;
                        Container.Resolve<IAdornersProvider>(element).GetAdorners(selectionAdorner.Adorners);
                    }
                    else
                    {
                        ResizeAdorner.CreateResizeAdorners(selectionAdorner.Adorners, SelectionElement, Container, null);
                        selectionAdorner.Adorners.Add(new RotateAdorner(Container, SelectionElement, null, 0));
                        selectionAdorner.Adorners.Add(new DeleteAdorner(Container, SelectionElement, false, null));
                        selectionAdorner.Adorners.Add(new MoveCloneAdorner(Container, SelectionElement, false, null));
                        selectionAdorner.Adorners.Add(new MoveAdorner(Container, SelectionElement, false, null));
                        selectionAdorner.Adorners.Add(new SmartTagAdorner(Container, SelectionElement, false, null));
                    }
                }

                return selectionAdorner;
            }
        }

        public IMoveBehaviour SelectionMoveBehaviour
        {
            get
            {
                // Resolved on every read for the current wrapper, which is null when nothing, or
                // no drawing elements, are selected.
                return Container.Resolve<IMoveBehaviour>(SelectionElement);
            }
        }
    }
}
