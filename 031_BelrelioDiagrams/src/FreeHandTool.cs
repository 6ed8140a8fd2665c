/*
 * Lets the user draw a FreeHand element by dragging. MouseDown opens a transaction, creates the
 * element with a first point and adds it to the root element. MouseMove adds points in model
 * coordinates. MouseUp commits and selects the element, or rolls it back when only one point was
 * recorded. Creating tracks whether a drag is in progress. Escape cancels a drag only when
 * NextTool is set, and the tool then hands control to NextTool.
 */
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	public class FreeHandTool : ManipulationTool
	{
        /// <summary>
        /// Minimum gap in model units between kept points.
        /// </summary>
        const double MinimumPointDistance = 30.0;

		private System.Action<FreeHand> initialization;
		/// <summary>
		/// Records Ctrl at mouse down; when it is set, the tool stays active after a finished
		/// stroke.
		/// </summary>
		private bool multiAdd = false;

		public FreeHandTool(IContainer container, Tool nextTool = null, System.Action<FreeHand> initialization = null)
			: base(container)
		{
			this.NextTool = nextTool;
			this.initialization = initialization;
		}

		public Tool NextTool
		{
			get;
			private set;
		}

		protected FreeHand NewElement
		{
			get;
			private set;
		}

		protected bool Creating
		{
			get;
			private set;
		}

        public override void MouseDown(MouseData data)
        {
            this.Creating = true;
			this.multiAdd = data.CtrlPressed;

            this.ChangeTracker.BeginTransaction();
			this.NewElement = new FreeHand();

			this.NewElement.StyleName = "Normal";
			if (this.initialization != null)
				this.initialization(this.NewElement);
			this.NewElement.Points.Add(new FreeHandPoint() { Position = this.ViewSurface.View.ToModel(data.Position) });
			this.ViewSurface.View.GetRootElement().Elements.Add(this.NewElement);
            // BeginOperation follows adding the element to the root; MouseUp and KeyDown always
            // close it with EndOperation before committing or rolling back.
            this.ChangeTracker.BeginOperation();
        }

        public override void MouseMove(MouseData data)
        {
            if (this.Creating)
            {
				var position = this.ViewSurface.View.ToModel(data.Position);

				// The second point appears only once the cursor has moved more than 30 units from
				// the start.
				if (this.NewElement.Points.Count == 1)
				{
					var vector = this.NewElement.Points[this.NewElement.Points.Count - 1].Position - position;
					if (vector.Length > FreeHandTool.MinimumPointDistance)
						this.NewElement.Points.Add(new FreeHandPoint() { Position = position });
				}
				else
				{
					var pointBefore = this.NewElement.Points[this.NewElement.Points.Count - 2].Position;
					var dist = (position - pointBefore).Length;
					// From then on the last point follows the cursor. It is replaced while the
					// cursor stays within 30 units of the point before it, and a new point is
					// appended once that distance is reached. Every kept point is therefore at
					// least 30 units from its predecessor.
					if (dist < FreeHandTool.MinimumPointDistance)
						this.NewElement.Points[this.NewElement.Points.Count - 1] = new FreeHandPoint() { Position = position };
					else
						this.NewElement.Points.Add(new FreeHandPoint() { Position = position });
				}
            }
        }

        public override void MouseUp(MouseData data)
        {
            if (this.Creating)
            {
                this.Creating = false;

                this.ChangeTracker.EndOperation();
                if (this.NewElement.Points.Count > 1)
                {
                    this.ChangeTracker.CommitTransaction();
                    this.SelectionService.Select(this.NewElement, SelectionMode.Replace);

					if (this.NextTool != null && !this.multiAdd)
						this.Container.Resolve<IViewService>().Tool = this.NextTool;
                }
                else
                {
                    // A click without enough drag leaves a single point, so the new element is
                    // discarded.
                    this.ChangeTracker.RollbackTransaction();
                }
            }
        }

		public override void KeyDown(KeyboardData data)
		{
			if (data.Key == System.Windows.Input.Key.Escape && this.NextTool != null)
			{
				if (this.Creating)
				{
					this.Creating = false;
					this.ChangeTracker.EndOperation();
					this.ChangeTracker.RollbackTransaction();
				}
				this.Container.Resolve<IViewService>().Tool = this.NextTool;
				return;
			}
			base.KeyDown(data);
		}

		public override void SwitchOn()
		{
			base.SwitchOn();
			this.ViewSurface.SetCursor(CursorStyles.DrawNew, this);
		}
	}
}
