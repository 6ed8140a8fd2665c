/*
 * Lays children out in a row or column like a StackPanel, but sizes each child along the stacking
 * direction from its FlexSize attached property, a GridLength. Pixel lengths are fixed, and Auto
 * uses the child's desired size. Star lengths share the space left over during arrange, in
 * proportion to their values. The helpers map between the primary axis, which runs along
 * Orientation, and the secondary axis, so measure and arrange are written once for both
 * orientations.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    public class FlexStackPanel : StackPanel
    {
        /// <summary>
        /// Defaults to 100*, so children without a setting share the leftover space equally; a
        /// change re-runs measure and arrange for the panel and its parent.
        /// </summary>
        public static readonly DependencyProperty FlexSizeProperty = DependencyProperty.RegisterAttached("FlexSize", typeof(GridLength), typeof(FlexStackPanel), new FrameworkPropertyMetadata(new GridLength(100, GridUnitType.Star),                                  FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        public static GridLength GetFlexSize(DependencyObject obj)
        {
            return (GridLength)obj.GetValue(FlexSizeProperty);
        }

        public static void SetFlexSize(DependencyObject obj, GridLength value)
        {
            obj.SetValue(FlexSizeProperty, value);
        }

        /// <summary>
        /// Copied from Orientation at the start of each measure and arrange; the helpers below read
        /// this copy, so it must be set before they are used.
        /// </summary>
        Orientation orientation;

        double GetPrimary(Size size)
        {
            if (orientation == Orientation.Horizontal)
            {
                return size.Width;
            }
            else
            {
                return size.Height;
            }
        }

        double GetSecondary(Size size)
        {
            if (orientation == Orientation.Vertical)
            {
                return size.Width;
            }
            else
            {
                return size.Height;
            }
        }

        Size ConstructSize(double primary, double secondary)
        {
            if (orientation == Orientation.Horizontal)
            {
                return new Size(primary, secondary);
            }
            else
            {
                return new Size(secondary, primary);
            }
        }

        Point ConstructPoint(double primary, double secondary)
        {
            if (orientation == Orientation.Horizontal)
            {
                return new Point(primary, secondary);
            }
            else
            {
                return new Point(secondary, primary);
            }
        }

        /// <summary>
        /// Each child is offered the full available primary length and an unlimited secondary
        /// length. Desired primary sizes are summed, with a pixel FlexSize in place of the child's
        /// own, and the sum is capped at the available length; star children count their desired
        /// size here.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            orientation = this.Orientation;

            var primaryAvailable = GetPrimary(availableSize);

            var maxSize = ConstructSize(primaryAvailable, double.PositiveInfinity);

            double usedPrimary = 0;
            double maxSecondary = 0;

            foreach (UIElement child in this.InternalChildren)
            {
                var length = GetFlexSize(child);
                child.Measure(maxSize);
                var primarySize = GetPrimary(child.DesiredSize);

                if (length.IsAbsolute)
                {
                    primarySize = length.Value;
                }

                usedPrimary += primarySize;
                maxSecondary = Math.Max(maxSecondary, GetSecondary(child.DesiredSize));
            }

            usedPrimary = Math.Min(usedPrimary, GetPrimary(availableSize));

            // Reports the widest child across the stack only when secondary space is unbounded;
            // otherwise it claims all of it.
            return ConstructSize(usedPrimary, double.IsInfinity(GetSecondary(availableSize)) ? maxSecondary : GetSecondary(availableSize));
        }

        /// <summary>
        /// Works in two passes: the first sums pixel and Auto lengths and the star weights. The
        /// second places the children one after another from 0, each filling the whole secondary
        /// extent.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            orientation = this.Orientation;

            GridLength[] lengthCollection = new GridLength[this.InternalChildren.Count];

            double absoluteAll = 0;
            double starAll = 0;

            for (int i = 0; i < this.InternalChildren.Count; i++)
            {
                var child = this.InternalChildren[i];
                var length = GetFlexSize(child);

                if (length.IsAbsolute)
                {
                    absoluteAll += (length.Value);
                }
                else if (length.IsAuto)
                {
                    absoluteAll += (GetPrimary(child.DesiredSize));
                }
                else if (length.IsStar)
                {
                    starAll += (length.Value);
                }

                lengthCollection[i] = length;
            }

            // Star space is whatever the pixel and Auto children leave, never below 0; if they
            // overflow, star children get 0.
            var starResidue = Math.Max(0, GetPrimary(finalSize) - absoluteAll);

            double usedPrimary = 0;

            for (int i = 0; i < this.InternalChildren.Count; i++)
            {
                var child = this.InternalChildren[i];
                var length = lengthCollection[i];

                double primary = 0;

                if (length.IsAbsolute)
                {
                    primary = length.Value;
                }
                else if (length.IsAuto)
                {
                    primary = GetPrimary(child.DesiredSize);
                }
                else
                {
                    // For example, a final width of 400 with children of 100px, 1* and 3* leaves
                    // 300, so 1* gets 75 and 3* gets 225.
                    primary = (starResidue / starAll) * length.Value;
                }

                child.Arrange(new Rect(ConstructPoint(usedPrimary, 0), ConstructSize(primary, GetSecondary(finalSize))));
                usedPrimary += primary;
            }

            return finalSize;
        }
    }
}
