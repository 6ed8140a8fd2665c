using System;
using Belrelio;
using Belrelio.Annotations;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents an object visualized as an arrow and a circle.
    /// </summary>
    [StoredClass("FlowCharts.ArrowCycle")]
    public class ArrowCycle : Cycle
    {
        /// <summary>
        /// Automated property definition for <see cref="RadiusDisplacement"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey RadiusDisplacementPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the relative raduis displacement related to cycle linked to this arrow.
        /// </summary>
        [AutomatedProperty(DefaultValue = 0.15, IsNotNull = true), UpdatesVisuals, UpdatesLayout]
        public double RadiusDisplacement
        {
            get { return (double)GetValue(RadiusDisplacementPropertyKey); }
            set { SetValue(RadiusDisplacementPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets the actual raduis displacement related to cycle linked to this arrow.
        /// </summary>
        public double ActualRadiusDisplacement
        {
            // Reads are clamped to [0.01, 0.6] so an out-of-range stored value still draws; for
            // example 0.9 reads as 0.6 and 0 reads as 0.01.
            get => MathUtilities.Clamp(RadiusDisplacement, 0.01, 0.6);
            // The clamp is applied before storing, so the persisted RadiusDisplacement never
            // leaves the range when set through this property.
            set => RadiusDisplacement = MathUtilities.Clamp(value, 0.01, 0.6);
        }

        /// <summary>
        /// Automated property definition for <see cref="ArrowCycle.Clearance"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey ClearancePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the relative clearance between cycles linked to this arrow.
        /// </summary>
        [UpdatesVisuals, UpdatesLayout, AutomatedProperty(DefaultValue = 0.03, IsNotNull = true)]
        public double Clearance
        {
            get { return (double)GetValue(ClearancePropertyKey); }
            set { SetValue(ClearancePropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets the actual clearance between cycles linked to this arrow.
        /// </summary>
        public double RelativeClearance
        {
            // The clamp is kept below 0.5, so the two clearances of a segment leave part of it
            // free; for example 0.7 reads as 0.49.
            get => MathUtilities.Clamp(Clearance, 0, 0.49);
            set => Clearance = MathUtilities.Clamp(value, 0, 0.49);
        }

        /// <summary>
        /// Gets or sets the actual clearance between cycles linked to this arrow.
        /// </summary>
        public double AbsoluteClearance
        {
            // The relative clearance is a share of one segment's arc length. For example, Radius
            // 100 and Count 4 give 2π·100/4 ≈ 157.08, and 0.03 of that is about 4.71. A Count of
            // zero gives an infinite or NaN result here.
            get => 2 * Math.PI * Radius / Count * RelativeClearance;
            set
            {
                // This guard stops a division by zero; with zero radius or no segments the
                // assignment is silently ignored.
                if (Math.Abs(Radius) > 0 && Count > 0)
                {
                    // Inverts the getter formula, then goes through RelativeClearance, so the
                    // result is clamped to [0, 0.49].
                    RelativeClearance = value / (2 * Math.PI * Radius / Count);
                }
            }
        }

        /// <summary>
        /// Automated property definition for <see cref="CapDisplacement"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey CapDisplacementPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the relative displacede distance for arrow cap in relation to the arrow height.
        /// </summary>
        [UpdatesVisuals, UpdatesLayout, AutomatedProperty(DefaultValue = 0.3, IsNotNull = true)]
        public double CapDisplacement
        {
            get { return (double)GetValue(CapDisplacementPropertyKey); }
            set { SetValue(CapDisplacementPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets the actual displacement for arrow cap in relation to the arrow height.
        /// </summary>
        public double RelativeCapDisplacement
        {
            // The cap displacement is a multiple of the arrow height, limited to [0, 2].
            get => MathUtilities.Clamp(CapDisplacement, 0, 2);
            set => CapDisplacement = MathUtilities.Clamp(value, 0, 2);
        }

        /// <summary>
        /// Automated property definition for <see cref="Kind"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey(ArrowCycleKind.Common);

        /// <summary>
        /// Gets or sets the kind of this object.
        /// </summary>
        [AutomatedProperty(IsNotNull = true), UpdatesVisuals, UpdatesLayout]
        public ArrowCycleKind Kind
        {
            get { return (ArrowCycleKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }
    }
}
