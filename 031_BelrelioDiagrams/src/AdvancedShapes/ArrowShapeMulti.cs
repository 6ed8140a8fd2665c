using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    /// <summary>
    /// Represents the Multi-link arrow shape
    /// </summary>
    [StoredClass("Diagrams.ArrowShapeMulti")]
    public class ArrowShapeMulti : TextBlockBase
    {
        /// <summary>
        /// Registers the <see cref="RaysVector"/> property's key
        /// </summary>
        public static readonly AutomatedPropertyKey RaysVectorPropertyKey = new AutomatedPropertyKey(
            new Vector2D(0.3, 0.3));
        /// <summary>
        /// Gets or sets the rays vector - (width, height)
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public Vector2D RaysVector
        {
            get
            {
                return (Vector2D) GetValue(RaysVectorPropertyKey);
            }
            set
            {
                SetValue(RaysVectorPropertyKey, value);
            }
        }
        /// <summary>
        /// Gets or sets the absolute rays vector - (width, height)
        /// </summary>
        public Vector2D AbsoluteRaysVector
        {
            // Both components are fractions of Size, so the default (0.3, 0.3) on a 100 x 50 shape
            // gives a ray band 30 wide and 15 high.
            get { return RaysVector.MultiplyComponents(Size); }
            set
            {
                // A zero-area shape would divide by zero below, so the write is dropped and the
                // stored relative value kept.
                if (Square < 0.000000001)
                    return;
                // The relative vector is clamped into the unit square, so a ray band can never be
                // wider or taller than the shape itself.
                RaysVector = new Rectangle2D(Vector2D.Empty, new Vector2D(1, 1)).Clamp(value.DivideComponents(Size));
            }
        }

        /// <summary>
        /// Registers the <see cref="HeadVector"/> property's key
        /// </summary>
        public static readonly AutomatedPropertyKey HeadVectorPropertyKey = new AutomatedPropertyKey(
            new Vector2D(0.1, 0.2));
        /// <summary>
        /// Gets or sets the head vector - (width, height)
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public Vector2D HeadVector
        {
            get
            {
                return (Vector2D) GetValue(HeadVectorPropertyKey);
            }
            set
            {
                SetValue(HeadVectorPropertyKey, value);
            }
        }
        /// <summary>
        /// Gets or sets the absolute head vector - (width, height)
        /// </summary>
        public Vector2D AbsoluteHeadVector
        {
            get { return HeadVector.MultiplyComponents(Size); }
            set
            {
                // Same zero-area guard as the rays vector; the write is ignored rather than
                // producing infinite components.
                if (Square < 0.000000001)
                    return;
                // Absolute values are taken first, so dragging a handle past the origin mirrors it
                // instead of storing a negative head size.
                HeadVector = value.AbsComponents().DivideComponents(Size);
            }
        }

        /// <summary>
        /// Registers the <see cref="EndCount"/> property's key
        /// </summary>
        public static readonly AutomatedPropertyKey EndCountPropertyKey = new AutomatedPropertyKey();
        /// <summary>
        /// Gets or sets the count of end points of the arrow(3 or 4)
        /// </summary>
        [AutomatedProperty(DefaultValue = 4, IsNotNull = true)]
        [UpdatesVisuals]
        public int EndCount
        {
            get
            {
                return (int)GetValue(EndCountPropertyKey);
            }
            set
            {
                SetValue(EndCountPropertyKey, value);
            }
        }
        /// <summary>
        /// Gets or sets the actual count of end points of the arrow
        /// </summary>
        public int ActualEndCount
        {
            // Any stored value outside 3..4 is drawn as the nearest valid count, e.g. 7 draws four
            // ends and 0 draws three.
            get { return MathUtilities.Clamp(EndCount, 3, 4); }
            set { EndCount = MathUtilities.Clamp(value, 3, 4); }
        }

        /// <summary>
        /// Gets the absolute horizontal part of head vector(height, width)
        /// </summary>
        public Vector2D AbsoluteHeadVectorHorizontal
        {
            get
            {
                Vector2D vHead = HeadVector;
                Vector2D s = Size;
                // The components are scaled by swapped sides, so the left and right heads keep the
                // same proportions as the top and bottom ones: HeadVector (0.1, 0.2) on 100 x 50
                // gives h = 5 and hb = 20.
                return vHead.MultiplyComponents(new Vector2D(s.Y, Size.X));
            }
        }

        /// <summary>
        /// Gets the arrow points
        /// </summary>
        List<Vector2D> GetPoints()
        {
            Vector2D s = Size;
            double W = s.X, H = s.Y;
            Vector2D vRay = AbsoluteRaysVector;
            double rw = vRay.X, rh = vRay.Y;
            Vector2D vHead = AbsoluteHeadVector;
            double hw = vHead.X, hh = vHead.Y;
            Vector2D vHeadHorizontal = AbsoluteHeadVectorHorizontal;
            double h = vHeadHorizontal.X, hb = vHeadHorizontal.Y;
            // xc1..xc2 and yc1..yc2 are the central vertical and horizontal ray bands, centred in
            // the shape.
            double xc1 = (W - rw) / 2;
            double xc2 = xc1 + rw;
            double yc1 = (H - rh) / 2;
            double yc2 = yc1 + rh;
            // The outline runs counter-clockwise from the lower-left inner corner through the
            // left, top and right heads; the point order must stay contiguous for the polygon to
            // close correctly.
            List<Vector2D> points = new List<Vector2D>()
            {
                new Vector2D(xc1, yc2),
                new Vector2D(hb, yc2),
                new Vector2D(hb, yc2 + h),
                new Vector2D(0,H/2),
                new Vector2D(hb, yc1 - h),
                new Vector2D(hb, yc1),
                new Vector2D(xc1, yc1),
                new Vector2D(xc1, hh),
                new Vector2D(xc1 - hw, hh),
                new Vector2D(W/2, 0),
                new Vector2D(xc2 + hw, hh),
                new Vector2D(xc2, hh),
                new Vector2D(xc2, yc1),
                new Vector2D(W - hb, yc1),
                new Vector2D(W - hb, yc1 - h),
                new Vector2D(W, H/2),
                new Vector2D(W - hb, yc2 + h),
                new Vector2D(W - hb, yc2),
                new Vector2D(xc2, yc2)
            };
            // The bottom head is appended last so that dropping it just closes the outline from
            // (xc2, yc2) back to (xc1, yc2).
            if (ActualEndCount == 4)
            {
                points.AddRange(new[]
                {
                    new Vector2D(xc2, H - hh),
                    new Vector2D(xc2 + hw, H - hh),
                    new Vector2D(W/2, H),
                    new Vector2D(xc1 - hw, H - hh),
                    new Vector2D(xc1, H - hh)
                });
            }
            return points;
        }
        /// <summary>
        /// Renders the element's content
        /// </summary>
        /// <param name="context">The context to render the element in</param>
        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context, GetPoints());
        }

        /// <summary>
        /// Registers the element's ports
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            //bottomPort
            RegisterPort(
                bottomPortName,
                () =>
                {
                    // With three ends there is no bottom tip, so the port sits on the lower edge
                    // of the horizontal ray band, e.g. H = 50 and ray height 15 gives y = 32.5.
                    return new Vector2D(Size.X/2,
                        ActualEndCount == 4 ? Size.Y : Size.Y - (Size.Y - AbsoluteRaysVector.Y)/2);
                },
                90);
        }
    }
}
