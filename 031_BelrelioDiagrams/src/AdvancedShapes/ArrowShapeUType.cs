using System;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Represents a U-Type arrow shape
    /// </summary>
    [StoredClass("Diagrams.ArrowShapeUType")]
    public class ArrowShapeUType : TextBlockBase
    {
        /// <summary>
        /// Gets the relative cap height
        /// </summary>
        protected double RelativeArrowCapHeight
        {
            get { return 0.1; }
        }
        /// <summary>
        /// Gets the relative cap width
        /// </summary>
        protected double RelativeArrowCapWidth
        {
            get { return 0.125; }
        }
        /// <summary>
        /// Gets the relative height of an internal ray
        /// </summary>
        protected double RelativeUpDisplacement
        {
            get { return 0.3; }
        }

        /// <summary>
        /// Registers the <see cref="ArrowCap"/> property's key
        /// </summary>
        public static readonly AutomatedPropertyKey ArrowCapPropertyKey = new AutomatedPropertyKey(0.4);
        /// <summary>
        /// Gets or sets the height of an arrow(relative height, [0..1])
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [UpdatesLayout]
        public double ArrowCap
        {
            get
            {
                return (double)GetValue(ArrowCapPropertyKey);
            }
            set
            {
                SetValue(ArrowCapPropertyKey, value);
            }
        }
        /// <summary>
        /// Gets or sets the actual relative height of an arrow(at least 0.4)
        /// </summary>
        public double RelativeArrowCap
        {
            // The cap can never sit above the inner ray plus the cap height, 0.3 + 0.1 = 0.4, so
            // smaller stored values draw as 0.4.
            get { return Math.Max(ArrowCap, RelativeUpDisplacement + RelativeArrowCapHeight); }
            set { ArrowCap = Math.Max(value, RelativeUpDisplacement + RelativeArrowCapHeight); }
        }

        /// <summary>
        /// Gets or sets the absolute vector of an arrow
        /// </summary>
        public Vector2D AbsoluteArrowCap
        {
            // The cap handle is fixed horizontally at three quarters of the width, under the arrow
            // tip.
            get { return Size.MultiplyComponents(0.75, RelativeArrowCap); }
            set
            {
                // Zero-height shapes ignore the write to avoid dividing by zero; only the vertical
                // component of the value is used.
                if (Size.Y < 0.000000001)
                    return;
                RelativeArrowCap = value.Y/Size.Y;
            }
        }

        /// <summary>
        /// Gets the bounding box
        /// </summary>
        /// <returns>The element's bounds</returns>
        public override Rectangle2D GetBoundingBox()
        {
            // The cap handle is included so the bounds follow the handle as well as the shape
            // corners.
            return GeometryUtilities.CalculateBounds(new[]
            {
                ToExternalCoords(Vector2D.Empty),
                ToExternalCoords(Size.MultiplyComponents(1.0, 0)),
                ToExternalCoords(Size.MultiplyComponents(0, 1.0)),
                ToExternalCoords(Size),
                ToExternalCoords(AbsoluteArrowCap)
            });
        }
        /// <summary>
        /// Renders the element's content
        /// </summary>
        /// <param name="context">The context to render the element in</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // rh is the extra stem length below the minimum cap, e.g. ArrowCap 0.6 gives rh = 0.2.
            double rh = RelativeArrowCap - RelativeUpDisplacement - RelativeArrowCapHeight;
            DrawingPathGeometry geom = new DrawingPathGeometry(Size.MultiplyComponents(0, 1.0), true, true);
            geom.AddLine(Size.MultiplyComponents(0, RelativeUpDisplacement));
            geom.AddQuadraticBezier(Vector2D.Empty, Size.MultiplyComponents(0.5, 0));
            geom.AddQuadraticBezier(Size.MultiplyComponents(1 - RelativeArrowCapWidth, 0),
                                    Size.MultiplyComponents(1 - RelativeArrowCapWidth, RelativeUpDisplacement));
            geom.AddPolyLine(new[]
            {
                Size.MultiplyComponents(1-RelativeArrowCapWidth, RelativeUpDisplacement + rh),
                Size.MultiplyComponents(1, RelativeUpDisplacement + rh),
                Size.MultiplyComponents(0.75, RelativeUpDisplacement + RelativeArrowCapHeight + rh),
                Size.MultiplyComponents(0.5, RelativeUpDisplacement + rh),
                Size.MultiplyComponents(0.5 + RelativeArrowCapWidth, RelativeUpDisplacement + rh),
                Size.MultiplyComponents(0.5 + RelativeArrowCapWidth, RelativeUpDisplacement),
            });
            geom.AddQuadraticBezier(Size.MultiplyComponents(0.5 + RelativeArrowCapWidth, RelativeUpDisplacement / 2),
                                    Size.MultiplyComponents(0.5, RelativeUpDisplacement / 2));
            geom.AddQuadraticBezier(Size.MultiplyComponents(0.25, RelativeUpDisplacement / 2),
                                    Size.MultiplyComponents(0.25, RelativeUpDisplacement));
            geom.AddLine(Size.MultiplyComponents(0.25, 1.0));
            this.DrawGeometry(context, geom);
        }

        /// <summary>
        /// Registers the element's ports
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // All ports registered by the base are removed, so this shape accepts no connections.
            Ports.Clear();
        }
    }
}
