/*
 * Draws a FreeHand stroke while the mouse button is held. Pressing creates the element inside a
 * change-tracker transaction and adds it to the root element, moving adds points, and releasing
 * commits the stroke or rolls it back. Points stay at least MinimumPointDistance apart except the
 * last, which follows the cursor.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class FreeHandTool : ManipulationTool
    {
        private const double MinimumPointDistance = 30;
        private Action<FreeHand> initialization;
        private bool multiAdd;
        
        public FreeHandTool(IContainer container, Tool nextTool = null, Action<FreeHand> initialization = null)
            : base(container)
        {
            NextTool = nextTool;
            this.initialization = initialization;
        }

        #region Properties

        public Tool NextTool { get; private set; }
        
        protected FreeHand NewElement { get; private set; }

        protected bool Creating { get; private set; }
        #endregion

        #region Methods

        public override void MouseDown(MouseData data)
        {
            Creating = true;
            // Holding Ctrl at press time keeps this tool active after the stroke instead of
            // switching to NextTool.
            multiAdd = data.CtrlPressed;
            // The transaction opens before the element is added and the operation opens after it;
            // this matches the order in MouseUp and KeyDown, where EndOperation is called before
            // the commit or rollback.
            ChangeTracker.BeginTransaction();
            NewElement = new FreeHand();
            NewElement.StyleName = "Normal";
            if (initialization != null)
                initialization(NewElement);
            NewElement.Points.Add(new FreeHandPoint { Position = ViewSurface.View.ToModel(data.Position) });
            ViewSurface.View.GetRootElement().Elements.Add(NewElement);
            ChangeTracker.BeginOperation();
        }

        public override void MouseMove(MouseData data)
        {
            if (Creating)
            {
                Vector2D point = ViewSurface.View.ToModel(data.Position);
                // With one point, a second point is added only once the cursor is more than 30
                // units away; smaller moves are ignored.
                if (NewElement.Points.Count == 1)
                {
                    Vector2D lastPoint = NewElement.Points[NewElement.Points.Count - 1].Position;
                    if ((lastPoint - point).Length > MinimumPointDistance)
                        NewElement.Points.Add(new FreeHandPoint { Position = point });
                    else return;
                }
                else
                {
                    // Distance is then measured to the second-to-last point: with points
                    // (0,0),(40,0), a move to (20,0) is within 30 so it replaces the last point,
                    // while a move to (60,0) appends a new one.
                    Vector2D lastPoint = NewElement.Points[NewElement.Points.Count - 2].Position;
                    if ((point - lastPoint).Length < MinimumPointDistance)
                    {
                        NewElement.Points[NewElement.Points.Count - 1] = new FreeHandPoint { Position = point };
                    }
                    else NewElement.Points.Add(new FreeHandPoint { Position = point });
                }
            }
        }

        public override void MouseUp(MouseData data)
        {
            if (Creating)
            {
                Creating = false;
                ChangeTracker.EndOperation();
                // A stroke that never got a second point, such as a click without a 30-unit drag,
                // is rolled back, so no element is left behind.
                if (NewElement.Points.Count > 1)
                {
                    ChangeTracker.CommitTransaction();
                    SelectionService.Select(NewElement, SelectionMode.New);
                    if (NextTool!=null && !multiAdd)
                        Container.Resolve<IViewService>().Tool = NextTool;
                }
                else ChangeTracker.RollbackTransaction();
            }
        }

        public override void KeyDown(KeyboardData data)
        {
            // Escape is handled here only when NextTool is set; otherwise it goes to the base
            // handler, even in the middle of a stroke.
            if (data.Key== Key.Escape && NextTool != null)
            {
                if (Creating)
                {
                    Creating = false;
                    ChangeTracker.EndOperation();
                    ChangeTracker.RollbackTransaction();
                }
                Container.Resolve<IViewService>().Tool = NextTool;
                return;
            }
            base.KeyDown(data);
        }

        public override void SwitchOn()
        {
            base.SwitchOn();
            ViewSurface.SetCursor(CursorStyles.DrawNew, this);
        }

        #endregion
    }
}
