using System;
using System.Linq;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Global service for managin selection adorners.
    /// </summary>
    public class SelectionBehaviourService
    {
        /// <summary>
        /// <see cref="SelectionElement"/> propery representation.
        /// </summary>
        private SelectionElement selectionElement;

        /// <summary>
        /// Selection adorners.
        /// </summary>
        private AdornerGroup selectionAdorner;

        /// <summary>
        /// Creates instance of <see cref="SelectionBehaviourService"/> using
        /// specified <see cref="IContainer"/>.
        /// </summary>
        /// <param name="container"></param>
        public SelectionBehaviourService(IContainer container)
        {
            Container = container;
            SelectionService = container.Resolve<SelectionService>();
            // The handler is never detached, so the service stays subscribed for as long as the
            // selection service lives.
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            selectionAdorner = new AdornerGroup(Container);
        }

        /// <summary>
        /// Activates on selection adorners changing.
        /// Updates <see cref="SelectionElement"/> and <see cref="selectionAdorner"/> if need.
        /// </summary>
        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            // A selection is wrapped only when it is non-empty and assignable to IDrawingElement;
            // any other selection yields null.
            if (!SelectionService.IsEmpty && SelectionService.IsAssignable(typeof(IDrawingElement)))
                SelectionElement = new SelectionElement(SelectionService.Selection.Cast<IDrawingElement>());
            else
                SelectionElement = null;
        }

        /// <summary>
        /// <see cref="IContainer"/>.
        /// </summary>
        public IContainer Container { get; }

        /// <summary>
        /// <see cref="Belrelio.Drawing.SelectionService"/>.
        /// </summary>
        public SelectionService SelectionService { get; }

        /// <summary>
        /// Returns <see cref="Belrelio.Drawing.SelectionElement"/> based on current 
        /// selection.
        /// </summary>
        /// <remarks>Destibutes <see cref="selectionAdorner"/> on change. For useing
        /// adorders use <see cref="SelectionAdorner"/>.</remarks>
        public SelectionElement SelectionElement
        {
            get { return selectionElement; }
            private set
            {
                // A new SelectionElement is created on every change, so this comparison is by
                // reference.
                if (value != selectionElement)
                {
                    // The old element unsubscribes from its shapes so it stops relaying their
                    // events.
                    if (selectionElement != null)
                        selectionElement.Cleanup();
                    selectionElement = value;
                    // Clearing the adorners makes the SelectionAdorner getter rebuild them lazily
                    // for the new selection.
                    selectionAdorner.Adorners.Clear();
                }
            }
        }

        /// <summary>
        /// Returns adorners for <see cref="SelectionElement"/>.
        /// </summary>
        public AdornerGroup SelectionAdorner
        {
            get
            {
                // Builds the adorners only when the list is empty, so they are built once per
                // selection.
                if (selectionAdorner.Adorners.Count == 0 && selectionElement != null)
                {
                    // A single selected shape supplies its own adorners rather than the generic
                    // group ones.
                    if (SelectionService.Selection.Count == 1) // for one element
                    {
                        var element = SelectionService.PrimarySelection as IDrawingElement;
                        Container.Resolve<IAdornersProvider>(element).GetAdorners(selectionAdorner.Adorners);
                    }
                    else // for multi element must be default adorners
                    {
                        ResizeAdorner.CreateResizeAdorners(selectionAdorner.Adorners, SelectionElement, Container);
                        selectionAdorner.Adorners.Add(new RotateAdorner(Container, SelectionElement));
                        selectionAdorner.Adorners.Add(new DeleteAdorner(Container, SelectionElement));
                        selectionAdorner.Adorners.Add(new MoveCloneAdorner(Container, SelectionElement));
                        selectionAdorner.Adorners.Add(new MoveAdorner(Container, SelectionElement));
                        selectionAdorner.Adorners.Add(new SmartTagAdorner(Container, SelectionElement));
                    }
                }
                return selectionAdorner;
            }
        }

        /// <summary>
        /// Represented <see cref="Belrelio.Drawing.SelectionElement"/> move behaviour.
        /// </summary>
        public IMoveBehaviour SelectionMoveBehaviour => Container.Resolve<IMoveBehaviour>(SelectionElement);
    }
}
