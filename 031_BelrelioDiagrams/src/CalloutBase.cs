/*
 * Holds the callout's source point and the two points where the callout's tail meets the shape's
 * edge. ControlPoint is stored relative to the centre in units of Size. GetSideNumber picks the
 * edge facing that point by testing it against both diagonals. GetBorderPoint gives that edge's
 * corners, and LeftControlPoint and RightControlPoint place the attach points along it using the
 * LeftIndent and RightIndent fractions. Subclasses can raise the minimum distance of each attach
 * point from its corner by overriding MinLeftIndent and MinRightIndent.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Defines a base class for callouts which has its source point on the edge of the shape.
    /// Callout is drawn on origin.
    /// Use property TextMargin to position text relative to a callout.
    /// </summary>
    public abstract class CalloutBase : TextBlockBase
    {
        /// <summary>
        /// Relative to the centre: for a 100x60 shape, (-0.5,1.2) resolves to (0,102), below the
        /// bottom-left corner.
        /// </summary>
        public static readonly AutomatedPropertyKey ControlPointPropertyKey = new AutomatedPropertyKey(
            new Vector2D(-0.5, 1.2));

        /// <summary>
        /// Gets or sets the position of the callout's source relative to the size of the callout. 
        /// </summary>
        [UpdateConnections]
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public Vector2D ControlPoint
        {
            get { return (Vector2D)GetValue(ControlPointPropertyKey); }
            set { SetValue(ControlPointPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets a position of the callout's source.
        /// </summary>
        public Vector2D ActualControlPoint
        {
            get { return Size/2 + ControlPoint.MultiplyComponents(Size); }
            set
            {
                // Skips the update for a near-zero Size so the stored point is not divided by it.
                if (Size.Length < 1e-9) return;
                ControlPoint = (value - Size/2).DivideComponents(Size);
            }
        }

        public static readonly AutomatedPropertyKey LeftIndentPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the percent of the side where connect the callout on the left.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 0.2, IsNotNull = true)]
        public double LeftIndent
        {
            get { return (double)GetValue(LeftIndentPropertyKey); }
            set { SetValue(LeftIndentPropertyKey, value); }
        }

        public double ActualLeftIndent
        {
            get { return LeftIndent; }
            // The upper bound keeps LeftIndent + RightIndent at most 1, so the two attach points
            // cannot cross.
            set { LeftIndent = MathUtilities.Clamp(value, 0, 1 - ActualRightIndent); }
        }

        public static readonly AutomatedPropertyKey RightIndentPropertyKey = new AutomatedPropertyKey();
       
        /// <summary>
        /// Gets or sets the percent of the side where connect the callout on the right.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 0.6, IsNotNull = true)]
        public double RightIndent
        {
            get { return (double)GetValue(RightIndentPropertyKey); }
            set { SetValue(RightIndentPropertyKey, value); }
        }

        public double ActualRightIndent
        {
            get { return RightIndent; }
            set { RightIndent = MathUtilities.Clamp(value, 0, 1 - LeftIndent); }
        }

        public static readonly AutomatedPropertyKey IsCalloutPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets wether the shape is callout.
        /// </summary>
        [AutomatedProperty(DefaultValue = true, IsNotNull = true)]
        [UpdatesVisuals]
        public bool IsCallout
        {
            get { return (bool)GetValue(IsCalloutPropertyKey); }
            set { SetValue(IsCalloutPropertyKey, value); }
        }

        public Vector2D LeftControlPoint
        {
            get
            {
                // Side n runs from corner n to corner n+1; p is the end corner and D the start,
                // and the point lies ActualLeftIndent of the way from p toward D. For the bottom
                // side of a 100x60 shape, p is (0,60), D is (100,60), and 0.2 gives (20,60).
                var n = GetSideNumber();
                var p = GetBorderPoint(n + 1);
                var D = GetBorderPoint(n);
                var d = (D - p) * ActualLeftIndent;

                // A subclass minimum stretches the offset to that length along the same edge.
                if (d.Length < MinLeftIndent())
                {
                    d = d.GetNormalized() * MinLeftIndent();
                }
                return p + d;
            }
            set
            {
                var n = GetSideNumber();
                var p = GetBorderPoint(n + 1);
                var D = GetBorderPoint(n);
                var dif = D - p;
                // The setter projects value onto the edge: distance from p times the cosine of the
                // angle to the edge, divided by the edge length. The resulting fraction is then
                // clamped by ActualLeftIndent.
                var a = dif.Angle - (value - p).Angle;

                ActualLeftIndent = (value - p).Length / (D - p).Length * System.Math.Cos(a);
            }
        }

        public Vector2D RightControlPoint
        {
            get
            {
                var n = GetSideNumber();
                var p = GetBorderPoint(n+1);
                var D = GetBorderPoint(n);
                // Measured back from D: with 0.6 on the bottom side of 100x60, D - d is (40,60),
                // so the tail spans x 20 to 40.
                var d = (D - p) * ActualRightIndent;
                
                if (d.Length < MinRightIndent())
                {
                    d = d.GetNormalized()*MinRightIndent();
                }
                return D - d;
            }
            set
            {
                int n = GetSideNumber();
                var p = GetBorderPoint(n + 1);
                var D = GetBorderPoint(n);
                var dif = D - p;
                var a = dif.Angle - (value - p).Angle;

                // The right indent counts from D, hence 1 minus the projected fraction from p.
                ActualRightIndent = 1 - (value - p).Length / (D-p).Length * System.Math.Cos(a);
            }
        }

        protected virtual double MinLeftIndent()
        {
            return 0;
        }

        protected virtual double MinRightIndent()
        {
            return 0;
        }

        /// <summary>
        /// Returns 0 for top, 1 for right, 2 for bottom and 3 for left. It is chosen by which side
        /// of each diagonal ActualControlPoint falls on. topCheck is true on the origin's side of
        /// the (0,H)-(W,0) diagonal. leftCheck is true on the (W,0) corner's side of the
        /// (0,0)-(W,H) diagonal. The default (0,102) in 100x60 fails both checks, giving 2
        /// (bottom). A point exactly on a diagonal gives sign 0 and falls to the false branch.
        /// </summary>
        protected int GetSideNumber()
        {
            var width = Size.X;
            var height = Size.Y;
            var x = ActualControlPoint.X;
            var y = ActualControlPoint.Y;

            var x1 = 0.0;
            var x2 = width;
            var y1 = height;
            var y2 = 0.0;

            var a = y2 - y1;
            var b = x1 - x2;
            var c = -(a * x1 + b * y1);

            bool topCheck = System.Math.Sign(c) == System.Math.Sign(a*x + b*y + c);

            x1 = 0;
            x2 = width;
            y1 = 0;
            y2 = height;

            a = y2 - y1;
            b = x1 - x2;
            c = -(a * x1 + b * y1);

            bool leftCheck = System.Math.Sign(width * a + c) == System.Math.Sign(a * x + b * y + c);

            if(topCheck)
                return leftCheck ? 0 : 3;           
                                    
            return leftCheck ? 1 : 2;
        }

        protected Vector2D GetBorderPoint(int number)
        {
            switch (number)
            {
                case 0:
                // Corner 4 wraps to the origin so that side 3, the left edge, can use n+1 as its
                // end corner.
                case 4:
                    return new Vector2D(0, 0);
                case 1:
                    return new Vector2D(Size.X, 0);
                case 2:
                    return new Vector2D(Size.X, Size.Y);
                default:
                    return new Vector2D(0, Size.Y);
            }
        }
    }
}
