/*
 * Moves the selected elements and shows adorners for them. A drag moves each selected Element by
 * the delta inside one ChangeTracker transaction. The adorner group is built on request, and while
 * the tool is on it is discarded on every selection change.
 */
using System;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public class PlacementTool : AnimationSelectToolCore
    {
        private AdornerGroup adornerGroup;

        public PlacementTool(IContainer container) : base(container)
        {
        }


        protected override void MoveSelection(Vector2D delta)
        {
            // One transaction around the loop records the move of all elements as a single change.
            ChangeTracker.BeginTransaction();
            // OfType skips selected items that are not Element, so they stay in place.
            foreach (var i in SelectionService.Selection.OfType<Element>())
            {                
                i.Move(delta);
            }
            ChangeTracker.CommitTransaction();
        }

        public override void SwitchOn()
        {            
            base.SwitchOn();
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            InvalidateAdorners();
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            InvalidateAdorners();
        }

        public override void SwitchOff()
        {
            // Unsubscribes before the base switch-off, mirroring the order in SwitchOn.
            SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
            base.SwitchOff();
        }

        private void InvalidateAdorners()
        {
            // Clearing the field makes the next AdornerGroup read build a fresh group.
            adornerGroup = null;
        }
        protected override Adorner AdornerGroup
        {
            get
            {
                return CreateAdornerGroup();
            }
        }

        private Adorner CreateAdornerGroup()
        {
            // With an empty selection, or one not assignable to IDrawingElement, nothing is built
            // and null is returned.
            if (adornerGroup == null && !SelectionService.IsEmpty && SelectionService.IsAssignable(typeof(IDrawingElement)))
            {
                adornerGroup = new AdornerGroup(Container);
                // Element-specific adorners are added only for a single selection; a multiple
                // selection gets just the move adorner.
                if (SelectionService.Selection.Count == 1)
                {                    
                    IDrawingElement v = SelectionService.PrimarySelection as IDrawingElement;                    
                    Container.Resolve<IAdornersProvider>(v).GetAdorners(adornerGroup.Adorners);                    
                }

                // The move adorner is added after any element adorners, so it is always the
                // group's last entry.
                adornerGroup.Adorners.Add(new AnimationMoveAdorner(Container));
                
            }
            return adornerGroup;
        }
    }
}
