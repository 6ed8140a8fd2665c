/*
 * Draws a styled border over a drawing element's bounding box. UpdateProperties converts the box's
 * location and size into view coordinates, and CreateUIElement binds the control's Width and
 * Height one way to Size.X and Size.Y.
 */
namespace Belrelio.Drawing
{
    using System.Windows;
    using System.Windows.Data;

    public class BorderAdorner : PointAdornerBase
    {
        private Vector2D size;

        public BorderAdorner(IContainer container, IDrawingElement element)
            : base(container, element, "", InvalidateMode.Position)
        {
        }

        public override Style GetControlStyle()
        {
            return AdornerStyles.Border;
        }

        public Vector2D Size
        {
            get { return size; }
            // PropertyChanged is raised only when the size actually changes; the Width and Height
            // bindings depend on this notification to follow the element.
            protected set
            {
                if (size != value)
                {
                    size = value;
                    RaisePropertyChanged("Size");
                }
            }
        }

        protected override void UpdateProperties()
        {
            var bb = Element.GetBoundingBox();

            Point = View.ToView(bb.Location);
            Size = View.SizeToView(bb.Size);
        }

        public override FrameworkElement CreateUIElement()
        {
            var element = base.CreateUIElement();

            element.SetBinding(FrameworkElement.WidthProperty, "Size.X", null, null, BindingMode.OneWay);
            element.SetBinding(FrameworkElement.HeightProperty, "Size.Y", null, null, BindingMode.OneWay);

            // The template is applied and a layout pass is forced right after the bindings are
            // set, before the element is returned.
            element.OnApplyTemplate();
            element.UpdateLayout();

            return element;
        }
    }
}
