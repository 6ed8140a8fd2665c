/*
 * Adorner with no element that exposes the lasso rectangle for the "SelectionLasso" style. Bounds
 * raises a change notification only when the new rectangle differs from the current one.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class SelectionLassoAdorner : Adorner
    {
        private Rectangle2D bounds;

        public SelectionLassoAdorner(IContainer container)
            : base(container, null)
        {
        }

        public Rectangle2D Bounds
        {
            get
            {
                return this.bounds;
            }
            set
            {
                if (this.bounds != value)
                {
                    this.bounds = value;
                    RaisePropertyChanged("Bounds");
                }
            }
        }

        public override string GetStyle()
        {
            return "SelectionLasso";
        }
    }
}
