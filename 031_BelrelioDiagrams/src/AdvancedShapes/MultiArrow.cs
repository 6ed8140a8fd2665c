/*
 * Draws a cross of arrows from the shape's centre: left, up and right, plus down when
 * ActualEndCount is 4. RaysVector sets shaft thickness and HeadVector sets arrowhead size, both as
 * fractions of Size. The Absolute properties convert these to and from units of Size. GetPoints
 * builds one polygon, and RegisterPorts moves the bottom port to match the arrow count.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [StoredClass("Diagrams.MultiArrow")]
    public class MultiArrow : TextBlockBase
    {
        /// <summary>
        /// X is the vertical shaft's width as a fraction of Size.X. Y is the horizontal shaft's
        /// height as a fraction of Size.Y. Both default to 0.3.
        /// </summary>
        public static readonly AutomatedPropertyKey RaysVectorPropertyKey = new AutomatedPropertyKey(new Vector2D(0.3, 0.3));
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public Vector2D RaysVector
        {
            get
            {
                return (Vector2D)GetValue(RaysVectorPropertyKey);
            }
            set
            {
                SetValue(RaysVectorPropertyKey, value);
            }
        }

        public Vector2D AbsoluteRaysVector
        {
            get
            {
                return RaysVector.MultiplyComponents(Size);
            }
            set
            {
                // When Square is below 1e-9, the assignment is ignored, so a zero-sized shape
                // never divides by zero.
                if (Square < 1e-9)
                {
                    return;
                }
                // The fraction is clamped to the unit rectangle, so a shaft never grows wider than
                // the shape.
                RaysVector = new Rectangle2D(Vector2D.Empty, new Vector2D(1, 1)).Clamp(value.DivideComponents(Size));
            }
        }

        /// <summary>
        /// X is half the extra head width beyond the shaft. Y is the head length. Both default to
        /// 0.1 and 0.2 of Size.
        /// </summary>
        public static readonly AutomatedPropertyKey HeadVectorPropertyKey = new AutomatedPropertyKey(new Vector2D(0.1, 0.2));
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public Vector2D HeadVector
        {
            get
            {
                return (Vector2D)GetValue(HeadVectorPropertyKey);
            }
            set
            {
                SetValue(HeadVectorPropertyKey, value);
            }
        }

        public Vector2D AbsoluteHeadVector
        {
            get
            {
                return HeadVector.MultiplyComponents(Size);
            }
            set
            {
                if (Square < 1e-9)
                {
                    return;
                }
                // Takes absolute values before dividing, so a handle dragged past the axis still
                // gives a positive head size. The result is not clamped.
                HeadVector = value.AbsComponents().DivideComponents(Size);
            }
        }

        public static readonly AutomatedPropertyKey EndCountPropertyKey = new AutomatedPropertyKey();
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 4, IsNotNull = true)]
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
        /// Only 3 or 4 arrows are drawn. Any other stored value is clamped into that range.
        /// </summary>
        public int ActualEndCount
        {
            get
            {
                return MathUtilities.Clamp(EndCount, 3, 4);
            }
            set
            {
                EndCount = MathUtilities.Clamp(value, 3, 4);
            }
        }

        /// <summary>
        /// Swaps the Size components so the left and right heads keep the same proportions as the
        /// vertical ones. The head flare scales with height and the head length scales with width.
        /// </summary>
        public Vector2D AbsoluteHeadVectorHorizontal
        {
            get
            {
                return HeadVector.MultiplyComponents(new Vector2D(Size.Y, Size.X));
            }
        }

        /// <summary>
        /// For Size 200×100 with the default vectors, the shafts are 60 wide and 30 tall.
        /// deltaWidth is 70, endWidth 130, deltaHeight 35 and endHeight 65. The vertical heads are
        /// 20 long and flare 20. The horizontal heads are 40 long and flare 10.
        /// </summary>
        private List<Vector2D> GetPoints()
        {
            double w = Size.X, h = Size.Y;
            double rayWidth = AbsoluteRaysVector.X, rayHeight = AbsoluteRaysVector.Y;
            double headWidth = AbsoluteHeadVector.X, headHeight = AbsoluteHeadVector.Y;
            double headWidthHorizontal = AbsoluteHeadVectorHorizontal.X, headHeightHorizontal = AbsoluteHeadVectorHorizontal.Y;
            double deltaWidth = (w - rayWidth) / 2, endWidth = deltaWidth + rayWidth;
            double deltaHeight = (h - rayHeight) / 2, endHeight = deltaHeight + rayHeight;
            // Points run from the lower-left shaft corner through the left, top and right arrows,
            // ending at (endWidth, endHeight). With three arrows, closing the polygon draws the
            // flat underside of the horizontal shaft.
            List<Vector2D> corners = new List<Vector2D> {
                new Vector2D(deltaWidth, endHeight), new Vector2D(headHeightHorizontal, endHeight), new Vector2D(headHeightHorizontal, endHeight + headWidthHorizontal),
                new Vector2D(0, h / 2), new Vector2D(headHeightHorizontal, deltaHeight - headWidthHorizontal), new Vector2D(headHeightHorizontal, deltaHeight),
                new Vector2D(deltaWidth, deltaHeight), new Vector2D(deltaWidth, headHeight), new Vector2D(deltaWidth - headWidth, headHeight),
                new Vector2D(w / 2, 0), new Vector2D(endWidth + headWidth, headHeight), new Vector2D(endWidth, headHeight),
                new Vector2D(endWidth, deltaHeight), new Vector2D(w - headHeightHorizontal, deltaHeight), new Vector2D(w - headHeightHorizontal, deltaHeight - headWidthHorizontal),
                new Vector2D(w, h / 2), new Vector2D(w - headHeightHorizontal, endHeight + headWidthHorizontal), new Vector2D(w - headHeightHorizontal, endHeight), new Vector2D(endWidth, endHeight)
            };
            // With four arrows, the bottom arrow's five points are inserted before the polygon
            // closes.
            if (ActualEndCount == 4)
            {
                corners.AddRange(new[] { new Vector2D(endWidth, h - headHeight), new Vector2D(endWidth + headWidth, h - headHeight),
                    new Vector2D(w / 2, h), new Vector2D(deltaWidth - headWidth, h - headHeight), new Vector2D(deltaWidth, h - headHeight) });
            }
            return corners;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawPolygon(context, GetPoints());
        }

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // With four arrows the bottom port sits at the lower arrow's tip. Otherwise it sits on
            // the underside of the horizontal shaft, which equals endHeight, for example 65 when
            // the height is 100 and the shaft is 30.
            RegisterPort(bottomPortName, () => new Vector2D(Size.X / 2, ActualEndCount == 4 ? Size.Y : Size.Y - (Size.Y - AbsoluteRaysVector.Y) / 2), 90);
        }
    }
}
