namespace Belrelio.Drawing
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Belrelio.Serialization;

    /// <summary>
    /// Base class for line cap.
    /// </summary>
    [StoredClass("LineCap")]
    [Serializer(typeof(LineCapSerializer))]
    public abstract class LineCap : Immutable
    {
        /// <summary>
        /// Gets empty line cap list.
        /// </summary>
        public static readonly LineCap Empty = new PathLineCap("Empty", "", false, mediumSize).Seal();

        /// <summary>
        /// Gets square line cap list.
        /// </summary>
        public static readonly LineCap Diamond = new PathLineCap("Diamond", "M 50,0 L 100,50 L 50,100 L 0,50 Z", false, mediumSize).Seal();

        /// <summary>
        /// Gets a white square line cap list.
        /// </summary>
        public static readonly LineCap WhiteDiamond = new PathLineCap("WhiteDiamond", "M 50,0 L 100,50 L 50,100 L 0,50 Z", true, mediumSize).Seal();

        /// <summary>
        /// Gets arrow line cap type 1.
        /// </summary>
        public static readonly LineCap Arrow1 = new PathLineCap("Arrow1", "M 0,0 L 100,50 L 0,100 L 50,50 Z", false, mediumSize).Seal();

        /// <summary>
        /// Gets arrow line cap type 2.
        /// </summary>
        public static readonly LineCap Arrow2 = new PathLineCap("Arrow2", "M 0,0 L 100,50 L 0,100 Z", false, mediumSize).Seal();

        /// <summary>
        /// Gets arrow line cap type 3.
        /// </summary>
        public static readonly LineCap Arrow3 = new PathLineCap("Arrow3", "M 0,0 L 100,50 L 0,100 L 100,50 Z", false, mediumSize).Seal();

        /// <summary>
        /// Gets arrow line cap type 4.
        /// </summary>
        public static readonly LineCap Arrow4 = new PathLineCap("Arrow4", "M 0,0 L 100,50 L 0,100 L 30,50 Z", false, mediumSize).Seal();

        /// <summary>
        /// Gets white arrow line cap type 2.
        /// </summary>
        public static readonly LineCap WhiteArrow2 = new PathLineCap("WhiteArrow2", "M 0,0 L 100,50 L 0,100 Z", true, mediumSize).Seal();

        /// <summary>
        /// Gets white arrow line cap type 4.
        /// </summary>
        public static readonly LineCap WhiteArrow4 = new PathLineCap("WhiteArrow4", "M 0,0 L 100,50 L 0,100 L 30,50 Z", true, mediumSize).Seal();

        /// <summary>
        /// Gets white circle line cap list.
        /// </summary>
        public static readonly LineCap WhiteCircle = new PathLineCap("WhiteCircle", "M 0,50 A 50,50 180 1 1 100,50 A 50,50 180 1 1 0,50 Z", true, mediumSize).Seal();

        /// <summary>
        /// Gets strikethrough line cap list.
        /// </summary>
        public static readonly LineCap Strikethrough = new PathLineCap("Strikethrough", "M 0,0 L 100,100 Z", false, mediumSize).Seal();

        /// <summary>
        /// Gets forked line cap list.
        /// </summary>
        public static readonly LineCap Forked = new PathLineCap("Forked", "M 0,50 L 100,50 L 0,50 L 100,0 L 0,50 L 100,100 L 0,50", false, mediumSize).Seal();

        /// <summary>
        /// Gets extra small square line cap list.
        /// </summary>
        public static readonly LineCap DiamondSmall = new PathLineCap("DiamondSmall", "M 50,0 L 100,50 L 50,100 L 0,50 Z", false, smallSize).Seal();

        /// <summary>
        /// Gets extra small white square line cap list.
        /// </summary>
        public static readonly LineCap WhiteDiamondSmall = new PathLineCap("WhiteDiamondSmall", "M 50,0 L 100,50 L 50,100 L 0,50 Z", true, smallSize).Seal();

        /// <summary>
        /// Gets extra small arrow line cap type 1.
        /// </summary>
        public static readonly LineCap Arrow1Small = new PathLineCap("Arrow1Small", "M 0,0 L 100,50 L 0,100 L 50,50 Z", false, smallSize).Seal();

        /// <summary>
        /// Gets extra small arrow line cap type 2.
        /// </summary>
        public static readonly LineCap Arrow2Small = new PathLineCap("Arrow2Small", "M 0,0 L 100,50 L 0,100 Z", false, smallSize).Seal();

        /// <summary>
        /// Gets extra small arrow line cap type 3.
        /// </summary>
        public static readonly LineCap Arrow3Small = new PathLineCap("Arrow3Small", "M 0,0 L 100,50 L 0,100 L 100,50 Z", false, smallSize).Seal();

        /// <summary>
        /// Gets extra small arrow line cap type 4.
        /// </summary>
        public static readonly LineCap Arrow4Small = new PathLineCap("Arrow4Small", "M 0,0 L 100,50 L 0,100 L 30,50 Z", false, smallSize).Seal();

        /// <summary>
        /// Gets extra small white arrow line cap type 2.
        /// </summary>
        public static readonly LineCap WhiteArrow2Small = new PathLineCap("WhiteArrow2Small", "M 0,0 L 100,50 L 0,100 Z", true, smallSize).Seal();

        /// <summary>
        /// Gets extra small white arrow line cap type 4.
        /// </summary>
        public static readonly LineCap WhiteArrow4Small = new PathLineCap("WhiteArrow4Small", "M 0,0 L 100,50 L 0,100 L 30,50 Z", true, smallSize).Seal();

        /// <summary>
        /// Gets extra small white circle line cap list.
        /// </summary>
        public static readonly LineCap WhiteCircleSmall = new PathLineCap("WhiteCircleSmall", "M 0,50 A 50,50 180 1 1 100,50 A 50,50 180 1 1 0,50 Z", true, smallSize).Seal();

        /// <summary>
        /// Gets extra small strikethrough line cap list.
        /// </summary>
        public static readonly LineCap StrikethroughSmall = new PathLineCap("StrikethroughSmall", "M 0,0 L 100,100 Z", false, smallSize).Seal();

        /// <summary>
        /// Gets extra small forked line cap list.
        /// </summary>
        public static readonly LineCap ForkedSmall = new PathLineCap("ForkedSmall", "M 0,50 L 100,50 L 0,50 L 100,0 L 0,50 L 100,100 L 0,50", false, smallSize).Seal();

        /// <summary>
        /// Gets extra large square line cap list.
        /// </summary>
        public static readonly LineCap DiamondLarge = new PathLineCap("DiamondLarge", "M 50,0 L 100,50 L 50,100 L 0,50 Z", false, largeSize).Seal();

        /// <summary>
        /// Gets extra large white square line cap list.
        /// </summary>
        public static readonly LineCap WhiteDiamondLarge = new PathLineCap("WhiteDiamondLarge", "M 50,0 L 100,50 L 50,100 L 0,50 Z", true, largeSize).Seal();

        /// <summary>
        /// Gets extra large arrow line cap type 1.
        /// </summary>
        public static readonly LineCap Arrow1Large = new PathLineCap("Arrow1Large", "M 0,0 L 100,50 L 0,100 L 50,50 Z", false, largeSize).Seal();

        /// <summary>
        /// Gets extra large arrow line cap type 2.
        /// </summary>
        public static readonly LineCap Arrow2Large = new PathLineCap("Arrow2Large", "M 0,0 L 100,50 L 0,100 Z", false, largeSize).Seal();

        /// <summary>
        /// Gets extra large arrow line cap type 3.
        /// </summary>
        public static readonly LineCap Arrow3Large = new PathLineCap("Arrow3Large", "M 0,0 L 100,50 L 0,100 L 100,50 Z", false, largeSize).Seal();

        /// <summary>
        /// Gets extra large arrow line cap type 4.
        /// </summary>
        public static readonly LineCap Arrow4Large = new PathLineCap("Arrow4Large", "M 0,0 L 100,50 L 0,100 L 30,50 Z", false, largeSize).Seal();

        /// <summary>
        /// Gets extra large white arrow line cap type 2.
        /// </summary>
        public static readonly LineCap WhiteArrow2Large = new PathLineCap("WhiteArrow2Large", "M 0,0 L 100,50 L 0,100 Z", true, largeSize).Seal();

        /// <summary>
        /// Gets extra large white arrow line cap type 4.
        /// </summary>
        public static readonly LineCap WhiteArrow4Large = new PathLineCap("WhiteArrow4Large", "M 0,0 L 100,50 L 0,100 L 30,50 Z", true, largeSize).Seal();

        /// <summary>
        /// Gets extra large white circle line cap list.
        /// </summary>
        public static readonly LineCap WhiteCircleLarge = new PathLineCap("WhiteCircleLarge", "M 0,50 A 50,50 180 1 1 100,50 A 50,50 180 1 1 0,50 Z", true, largeSize).Seal();

        /// <summary>
        /// Gets extra large strikethrough line cap list.
        /// </summary>
        public static readonly LineCap StrikethroughLarge = new PathLineCap("StrikethroughLarge", "M 0,0 L 100,100 Z", false, largeSize).Seal();

        /// <summary>
        /// Gets extra large forked line cap list.
        /// </summary>
        public static readonly LineCap ForkedLarge = new PathLineCap("ForkedLarge", "M 0,50 L 100,50 L 0,50 L 100,0 L 0,50 L 100,100 L 0,50", false, largeSize).Seal();

        /// <summary>
        /// Extra small size for line cap.
        /// </summary>
        private const int smallSize = 9;

        /// <summary>
        /// Medium size for line cap.
        /// </summary>
        private const int mediumSize = 15;

        /// <summary>
        /// Large size for line cap.
        /// </summary>
        private const int largeSize = 25;

        /// <summary>
        /// Ones cached list of all line caps.
        /// </summary>
        private static ReadOnlyCollection<LineCap> caps = null;

        /// <summary>
        /// Gets a list of all possible line caps.
        /// </summary>
        public static ReadOnlyCollection<LineCap> Caps
        {
            // Built lazily on first read. The null check has no lock, so concurrent first reads
            // may build separate but equal lists.
            get
            {
                if (caps == null)
                {
                    // List order is medium, then small, then large, with Empty first; code that
                    // uses positions in Caps depends on this order.
                    List<LineCap> pen = new List<LineCap>
                        {
                            Empty,
                            Diamond,
                            WhiteDiamond,
                            Arrow1,
                            Arrow2,
                            Arrow3,
                            Arrow4,
                            WhiteArrow2,
                            WhiteArrow4,
                            WhiteCircle,
                            Strikethrough,
                            Forked,
                            DiamondSmall,
                            WhiteDiamondSmall,
                            Arrow1Small,
                            Arrow2Small,
                            Arrow3Small,
                            Arrow4Small,
                            WhiteArrow2Small,
                            WhiteArrow4Small,
                            WhiteCircleSmall,
                            StrikethroughSmall,
                            ForkedSmall,
                            DiamondLarge,
                            WhiteDiamondLarge,
                            Arrow1Large,
                            Arrow2Large,
                            Arrow3Large,
                            Arrow4Large,
                            WhiteArrow2Large,
                            WhiteArrow4Large,
                            WhiteCircleLarge,
                            StrikethroughLarge,
                            ForkedLarge
                        };

                    // Wrapped read-only so callers cannot change the shared cached list.
                    caps = new ReadOnlyCollection<LineCap>(pen);
                }

                return caps;
            }
        }

        /// <summary>
        /// Draw line cap.
        /// </summary>
        /// <param name="context">Device for drawing.</param>
        /// <param name="location">Line vertex of adding cap.</param>
        /// <param name="angle">Angle of line.</param>
        /// <param name="fill">Line fill.</param>
        /// <param name="strokeThickness">Thickness of stroke.</param>
        public abstract void Draw(IDrawingContext context, Vector2D location, double angle, FillPattern fill, double strokeThickness);
    }
}
