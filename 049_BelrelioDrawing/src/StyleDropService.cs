/*
 * Previews a dragged style on the styled element under the cursor and applies it on drop, using
 * one change-tracker transaction at a time. DragEnter opens the transaction. When the hovered
 * element changes, DragOver rolls back the previous preview, opens a fresh transaction and
 * restyles the new element. Drop commits the last preview, and DragLeave rolls it back. Nothing
 * happens unless DragEnter received an AutomatedStyleBase.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Sluzba pro zavadeni stylu
    /// </summary>
    public class StyleDropService : IDropService
    {
        View view;
        AutomatedStyleBase style;
        ChangeTracker changeTracker;
        /// <summary>
        /// The element now showing the preview; null when the cursor is over nothing styled.
        /// </summary>
        StyledAutomated currentElement;

        #region Construction
        /// <summary>
        /// Vytvori instanci tridy StyleDropService
        /// </summary>
        /// <param name="container">Kontejner</param>
        public StyleDropService(IContainer container)
        {
            this.Container = container;
        }
        #endregion

        #region Properties
        public IContainer Container { get; private set; }
        #endregion

        public bool Accepts(object dropObject)
        {
            return dropObject is AutomatedStyleBase;
        }

        public void DragEnter(object dropObject, Vector2D position)
        {
            style = dropObject as AutomatedStyleBase;
            if (style != null)
            {
                view = Container.Resolve<IViewService>().View;
                changeTracker = Container.Resolve<ChangeTracker>();
                changeTracker.BeginTransaction();
            }
        }

        public void DragLeave(object dropObject, Vector2D position)
        {
            if (style != null)
            {
                changeTracker.RollbackTransaction();
                style = null;
                currentElement = null;
            }
        }

        public DragDropState DragOver(object dropObject, Vector2D position)
        {
            if (style != null)
            {
                StyledAutomated element = view.HitTest(position) as StyledAutomated;
                // Example: moving from element A to element B rolls back A's style change and
                // applies the style to B. Staying over A changes nothing further.
                if (element != currentElement)
                {
                    changeTracker.RollbackTransaction();
                    changeTracker.BeginTransaction();
                    if (element != null)
                    {
                        // The reset and the new StyleName share one transaction, so a rollback
                        // undoes both.
                        StyleHelper.ResetToStyle(element);
                        element.StyleName = style.Name;
                    }
                    currentElement = element;
                }
                if (currentElement != null)
                    return DragDropState.Copy;
            }
            return DragDropState.NotAllowed;
        }

        public void Drop(object dropObject, Vector2D position)
        {
            if (style != null)
            {
                changeTracker.CommitTransaction();
                style = null;
                currentElement = null;
            }
        }

        /// <summary>
        /// System drops are ignored.
        /// </summary>
        public void DropFromSystem(System.Windows.IDataObject iDataObject, System.Windows.Point point)
        {
        }
    }
}
