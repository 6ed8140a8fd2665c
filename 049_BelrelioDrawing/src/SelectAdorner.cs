/*
 * A selection frame over an element. It follows the element's bounding box location and size, and
 * its UI element's width and height are bound one-way to Size. It is created with
 * InvalidateMode.Always.
 */
using System.Windows;
using System.Windows.Data;
namespace Belrelio.Drawing
{
    public class SelectAdorner : PointAdornerBase
    {
        private Vector2D size;
        public SelectAdorner(IContainer container, IDrawingElement element, string pointTriggers)
            : base(container, element, pointTriggers, InvalidateMode.Always)
        {
        }
        public override Style GetControlStyle()
        {
            return AdornerStyles.Select;
        }
        public Vector2D Size
        {
            get
            {
                return size;
            }
            protected set
            {
                if (size != value)
                {
                    size = value;
                    RaisePropertyChanged("Size");
                }
            }
        }
        /// <summary>
        /// Point takes the bounding box location as returned, and Size takes the box size; Size
        /// notifies only when the value changes.
        /// </summary>
        protected override void UpdateProperties()
        {
            Rectangle2D bounds = Element.GetBoundingBox();
            Point = bounds.Location;
            Size = bounds.Size;
        }

        /// <summary>
        /// The bindings on Size.X and Size.Y resize the frame whenever Size notifies. Applying the
        /// template and updating layout here means the returned element is already laid out.
        /// </summary>
        public override FrameworkElement CreateUIElement()
        {
            FrameworkElement result = base.CreateUIElement();
            BindingHelper.SetBinding(result, FrameworkElement.WidthProperty, "Size.X", null, null, BindingMode.OneWay);
            BindingHelper.SetBinding(result, FrameworkElement.HeightProperty, "Size.Y", null, null, BindingMode.OneWay);
            result.OnApplyTemplate();
            result.UpdateLayout();
            return result;
        }
    }
}
