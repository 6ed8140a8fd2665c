/*
 * Adorner with no element that holds the stroke points in an observable list, so points added
 * while drawing can notify observers.
 */
using System.Collections.ObjectModel;
namespace Belrelio.Drawing
{
    public class FreeHandAdorner : Adorner
    {
        ObservableCollection<Vector2D> points = new ObservableCollection<Vector2D>();
        public FreeHandAdorner(IContainer container)
            : base(container, null)
        {
        }
        public ObservableCollection<Vector2D> Points
        {
            get
            {
                return this.points;
            }
        }
    }
}
