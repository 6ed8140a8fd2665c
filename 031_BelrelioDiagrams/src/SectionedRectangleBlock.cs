/*
 * Defines a rectangle divided into sections that all share one corner radius. The sections are not
 * told when the radius changes, so the change callback invalidates every section's visuals. Build
 * creates sections of equal Portion with the block's style and lays them out before returning the
 * block.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.SectionedRectangleBlock")]
    public class SectionedRectangleBlock : RectangleCompositeBlock, ISupportCornerRounding
    {
        public static readonly AutomatedPropertyKey CornerRadiusPropertyKey =
                        new AutomatedPropertyKey(OnCornerRadiusChanged);

        [AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
        [UpdatesVisuals()]
        [Styled(typeof(ISupportCornerRounding))]
        [IsNotNegative()]
        public double CornerRadius
        {
            get { return (double)GetValue(CornerRadiusPropertyKey); }
            set { SetValue(CornerRadiusPropertyKey, value); }
        }

        /// <summary>
        /// The sections draw with the parent's radius, so each one has to redraw when the radius
        /// changes.
        /// </summary>
        static void OnCornerRadiusChanged(object sender, string propertyName, object oldValue)
        {
            var block = sender as SectionedRectangleBlock;
            foreach (var element in block.Elements)
                element.InvalidateVisuals();
        }

        public double AbsoluteCornerRadius
        {
            // Clamped to half of Size.X.
            get => MathUtilities.Clamp(CornerRadius, 0, Size.X / 2);
            set => CornerRadius = MathUtilities.Clamp(value, 0, Size.X / 2);
        }

        public static SectionedRectangleBlock Build(Vector2D size, string styleName, int sectionCount)
        {
            SectionedRectangleBlock result = new SectionedRectangleBlock { Size = size, StyleName = styleName };
            for (int i = 0; i < sectionCount; i++)
                result.Elements.Add(new SectionedRectangleBlockPart { Portion = 1, StyleName = styleName });
            result.OnLayout();
            return result;
        }
    }
}
