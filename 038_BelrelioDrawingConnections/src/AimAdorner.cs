/*
 * Shows a marker for a drawing element that takes no mouse input, placed through AimPoint in model
 * coordinates and drawn with the AimPoint adorner style.
 */
using Belrelio.Drawing;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using Line = System.Windows.Shapes.Line;
using Belrelio.Interactions;

namespace Belrelio.Drawing.Connections {
    public class AimAdorner : PointAdornerBase {
        public AimAdorner(IContainer container, IDrawingElement element)
            : base(container, element, "", InvalidateMode.Edit) {
        }

        #region Public

        /// <summary>
        /// Reading maps the view-space Point back to model space. Writing stores the model value
        /// converted to view coordinates.
        /// </summary>
        public Vector2D AimPoint {
            get { return View.ToModel(Point); }
            set { Point = View.ToView(value); }
        }
        #endregion

        #region PointAdornerBase overrides
        protected override void UpdateProperties() { }
        public override Style GetControlStyle() {
            return AdornerStyles.AimPoint;
        }
        public override FrameworkElement CreateUIElement() {
            FrameworkElement result = base.CreateUIElement();
            // With hit testing off, the marker and its children never take mouse input meant for
            // what lies beneath them.
            result.IsHitTestVisible = false;
            return result;
        }
        #endregion
    }
}
