/*
 * Stores the shape parameters of the elliptical cycle figure as automated properties, each a
 * fraction. The inner ellipse radii, arrow width and arrow total length are relative to Radius,
 * and the cap length is relative to the arrow's absolute total length. Each parameter has three
 * views: the raw stored value, a Relative view clamped to its range on read and write, and an
 * Absolute view in drawing units derived from it.
 */
using System;
using Belrelio.Diagrams.Models;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    ///     Фигура "Цикл" в форме эллипса.
    /// </summary>
    [StoredClass("FlowCharts.EllipseCycle")]
    public class EllipseCycle : Cycle
    {
        /// <summary>
        ///     X-радиус внутреннего эллипса.
        /// </summary>
        [AutomatedProperty(DefaultValue = 0.3, IsNotNull = true)]
        [UpdatesLayout]
        [UpdatesVisuals]
        public double EllipseRadiusX
        {
            // Raw stored value, returned unclamped; RelativeEllipseRadiusX gives the range-limited
            // value.
            get { return (double) GetValue(EllipseRadiusXPropertyKey); }
            set { SetValue(EllipseRadiusXPropertyKey, value); }
        }

        public double RelativeEllipseRadiusX
        {
            // Clamped to 0.01..1, so the inner ellipse keeps a nonzero lower bound and never
            // exceeds Radius; setting 1.5 stores 1.
            get { return MathUtilities.Clamp(EllipseRadiusX, 0.01, 1); }
            set { EllipseRadiusX = MathUtilities.Clamp(value, 0.01, 1); }
        }

        public double AbsoluteEllipseRadiusX
        {
            // For Radius 50 and the default 0.3, the absolute X radius is 15.
            get { return RelativeEllipseRadiusX * Radius; }
            set
            {
                // Avoids dividing by a near-zero Radius; in that case the assignment is ignored
                // and the stored fraction stays as it was.
                if (Math.Abs(Radius) > 1e-9)
                    RelativeEllipseRadiusX = value / Radius;
            }
        }

        /// <summary>
        ///     Y-радиус внутреннего эллипса.
        /// </summary>
        [AutomatedProperty(DefaultValue = 0.3, IsNotNull = true)]
        [UpdatesLayout]
        [UpdatesVisuals]
        public double EllipseRadiusY
        {
            get { return (double) GetValue(EllipseRadiusYPropertyKey); }
            set { SetValue(EllipseRadiusYPropertyKey, value); }
        }

        public double RelativeEllipseRadiusY
        {
            // Same 0.01..1 range as the X radius.
            get { return MathUtilities.Clamp(EllipseRadiusY, 0.01, 1); }
            set { EllipseRadiusY = MathUtilities.Clamp(value, 0.01, 1); }
        }

        public double AbsoluteEllipseRadiusY
        {
            get { return RelativeEllipseRadiusY * Radius; }
            set
            {
                // Same near-zero Radius guard as for the X radius.
                if (Math.Abs(Radius) > 1e-9)
                    RelativeEllipseRadiusY = value / Radius;
            }
        }

        /// <summary>
        ///     Ширина стрелки.
        /// </summary>
        [AutomatedProperty(DefaultValue = 0.1, IsNotNull = true)]
        [UpdatesLayout]
        [UpdatesVisuals]
        public double ArrowWidth
        {
            get { return (double) GetValue(ArrowWidthPropertyKey); }
            set { SetValue(ArrowWidthPropertyKey, value); }
        }

        public double RelativeArrowWidth
        {
            // Unlike the ellipse radii, the arrow width may clamp down to 0.
            get { return MathUtilities.Clamp(ArrowWidth, 0, 1); }
            set { ArrowWidth = MathUtilities.Clamp(value, 0, 1); }
        }

        public double AbsoluteArrowWidth
        {
            // The default 0.1 of Radius 50 gives 5; setting AbsoluteArrowWidth to 80 stores 80/50
            // = 1.6, clamped to 1.
            get { return RelativeArrowWidth * Radius; }
            set
            {
                if (Math.Abs(Radius) > 1e-9)
                    RelativeArrowWidth = value / Radius;
            }
        }

        /// <summary>
        ///     Полная длина стрелки.
        /// </summary>
        [AutomatedProperty(DefaultValue = 0.2, IsNotNull = true)]
        [UpdatesLayout]
        [UpdatesVisuals]
        public double ArrowTotalLength
        {
            get { return (double) GetValue(ArrowTotalLengthPropertyKey); }
            set { SetValue(ArrowTotalLengthPropertyKey, value); }
        }

        public double RelativeArrowTotalLength
        {
            get { return MathUtilities.Clamp(ArrowTotalLength, 0, 1); }
            set { ArrowTotalLength = MathUtilities.Clamp(value, 0, 1); }
        }

        public double AbsoluteArrowTotalLength
        {
            // The default 0.2 of Radius 50 gives 10.
            get { return RelativeArrowTotalLength * Radius; }
            set
            {
                if (Math.Abs(Radius) > 1e-9)
                    RelativeArrowTotalLength = value / Radius;
            }
        }

        /// <summary>
        ///     Ширина наконечника стрелки.
        /// </summary>
        [AutomatedProperty(DefaultValue = 0.1, IsNotNull = true)]
        [UpdatesLayout]
        [UpdatesVisuals]
        public double ArrowCapWidth
        {
            get { return (double) GetValue(ArrowCapWidthPropertyKey); }
            set { SetValue(ArrowCapWidthPropertyKey, value); }
        }

        public double RelativeArrowCapWidth
        {
            get { return MathUtilities.Clamp(ArrowCapWidth, 0, 1); }
            set { ArrowCapWidth = MathUtilities.Clamp(value, 0, 1); }
        }

        public double AbsoluteArrowCapWidth
        {
            // Cap width is a fraction of Radius, not of the arrow width.
            get { return RelativeArrowCapWidth * Radius; }
            set
            {
                if (Math.Abs(Radius) > 1e-9)
                    RelativeArrowCapWidth = value / Radius;
            }
        }

        /// <summary>
        ///     Длина наконечника стрелки.
        /// </summary>
        [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
        [UpdatesLayout]
        [UpdatesVisuals]
        public double ArrowCapLength
        {
            get { return (double) GetValue(ArrowCapLengthPropertyKey); }
            set { SetValue(ArrowCapLengthPropertyKey, value); }
        }

        public double RelativeArrowCapLength
        {
            get { return MathUtilities.Clamp(ArrowCapLength, 0, 1); }
            set { ArrowCapLength = MathUtilities.Clamp(value, 0, 1); }
        }

        public double AbsoluteArrowCapLength
        {
            // Cap length is relative to the absolute total length, not to Radius: the defaults
            // give 0.4 × (0.2 × 50) = 4, so changing ArrowTotalLength rescales the cap as well.
            get { return RelativeArrowCapLength * AbsoluteArrowTotalLength; }
            set
            {
                // Skipped when the total length is near zero, which is also the case when
                // ArrowTotalLength is 0 or Radius is near zero.
                if (Math.Abs(AbsoluteArrowTotalLength) > 1e-9)
                    RelativeArrowCapLength = value / AbsoluteArrowTotalLength;
            }
        }

        /// <summary>
        ///     Тип цикла.
        /// </summary>
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesLayout]
        [UpdatesVisuals]
        public EllipseCycleKind Kind
        {
            get
            {
                return (EllipseCycleKind) GetValue(KindPropertyKey);
            }
            set { SetValue(KindPropertyKey, value); }
        }

        /// <summary>
        /// Keys under which GetValue and SetValue store each property of this figure.
        /// </summary>
        public static readonly AutomatedPropertyKey EllipseRadiusXPropertyKey =
            new AutomatedPropertyKey();

        public static readonly AutomatedPropertyKey EllipseRadiusYPropertyKey =
            new AutomatedPropertyKey();

        public static readonly AutomatedPropertyKey ArrowWidthPropertyKey =
            new AutomatedPropertyKey();

        public static readonly AutomatedPropertyKey ArrowTotalLengthPropertyKey =
            new AutomatedPropertyKey();

        public static readonly AutomatedPropertyKey ArrowCapWidthPropertyKey =
            new AutomatedPropertyKey();

        public static readonly AutomatedPropertyKey ArrowCapLengthPropertyKey =
            new AutomatedPropertyKey();

        public static readonly AutomatedPropertyKey KindPropertyKey =
            new AutomatedPropertyKey(ArrowCycleKind.Common);
    }
}
