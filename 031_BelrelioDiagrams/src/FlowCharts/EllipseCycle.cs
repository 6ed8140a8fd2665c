/*
 * Stores the shape settings for a cycle of ellipses joined by arrows. Each size is kept through an
 * automated property key as a fraction of the cycle radius. A Relative wrapper clamps that
 * fraction, and an Absolute wrapper converts it to and from drawing units. Each stored value is
 * marked to update layout and visuals. The arrow cap length is the exception: it is a fraction of
 * the absolute arrow total length, not of the radius.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.EllipseCycle")]
	public class EllipseCycle : Cycle
	{
		public static readonly AutomatedPropertyKey EllipseRadiusXPropertyKey = new AutomatedPropertyKey();

		/// <summary>
		/// The default of 0.3 makes each ellipse's x radius 30% of the cycle radius.
		/// </summary>
		[AutomatedProperty(DefaultValue = 0.3, IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public double EllipseRadiusX { get => (double)GetValue(EllipseRadiusXPropertyKey); set => SetValue(EllipseRadiusXPropertyKey, value); }

		/// <summary>
		/// Clamps to 0.01..1 on both read and write. A stored value outside the range, for example
		/// 2, reads back as 1 while the stored value itself stays 2.
		/// </summary>
		public double RelativeEllipseRadiusX
		{
			get => MathUtilities.Clamp(EllipseRadiusX, 0.01, 1);
			set => EllipseRadiusX = MathUtilities.Clamp(value, 0.01, 1);
		}

		/// <summary>
		/// With Radius 100 and a stored 0.3, the absolute x radius is 30; setting 45 stores 0.45.
		/// </summary>
		public double AbsoluteEllipseRadiusX
		{
			get => RelativeEllipseRadiusX * Radius;
			// A radius near zero would make the division meaningless, so the setter then does
			// nothing and the stored fraction stays.
			set { if (Math.Abs(Radius) > 1e-9) RelativeEllipseRadiusX = value / Radius; }
		}

		public static readonly AutomatedPropertyKey EllipseRadiusYPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 0.3, IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public double EllipseRadiusY { get => (double)GetValue(EllipseRadiusYPropertyKey); set => SetValue(EllipseRadiusYPropertyKey, value); }

		public double RelativeEllipseRadiusY
		{
			get => MathUtilities.Clamp(EllipseRadiusY, 0.01, 1);
			set => EllipseRadiusY = MathUtilities.Clamp(value, 0.01, 1);
		}

		public double AbsoluteEllipseRadiusY
		{
			get => RelativeEllipseRadiusY * Radius;
			set { if (Math.Abs(Radius) > 1e-9) RelativeEllipseRadiusY = value / Radius; }
		}

		public static readonly AutomatedPropertyKey ArrowWidthPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 0.1, IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public double ArrowWidth { get => (double)GetValue(ArrowWidthPropertyKey); set => SetValue(ArrowWidthPropertyKey, value); }

		/// <summary>
		/// Arrow fractions clamp to 0..1 rather than 0.01..1, so any arrow dimension may be zero.
		/// </summary>
		public double RelativeArrowWidth
		{
			get => MathUtilities.Clamp(ArrowWidth, 0, 1);
			set => ArrowWidth = MathUtilities.Clamp(value, 0, 1);
		}

		public double AbsoluteArrowWidth
		{
			get => RelativeArrowWidth * Radius;
			set { if (Math.Abs(Radius) > 1e-9) RelativeArrowWidth = value / Radius; }
		}

		public static readonly AutomatedPropertyKey ArrowTotalLengthPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 0.2, IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public double ArrowTotalLength { get => (double)GetValue(ArrowTotalLengthPropertyKey); set => SetValue(ArrowTotalLengthPropertyKey, value); }

		public double RelativeArrowTotalLength
		{
			get => MathUtilities.Clamp(ArrowTotalLength, 0, 1);
			set => ArrowTotalLength = MathUtilities.Clamp(value, 0, 1);
		}

		public double AbsoluteArrowTotalLength
		{
			get => RelativeArrowTotalLength * Radius;
			set { if (Math.Abs(Radius) > 1e-9) RelativeArrowTotalLength = value / Radius; }
		}

		public static readonly AutomatedPropertyKey ArrowCapWidthPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 0.1, IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public double ArrowCapWidth { get => (double)GetValue(ArrowCapWidthPropertyKey); set => SetValue(ArrowCapWidthPropertyKey, value); }

		public double RelativeArrowCapWidth
		{
			get => MathUtilities.Clamp(ArrowCapWidth, 0, 1);
			set => ArrowCapWidth = MathUtilities.Clamp(value, 0, 1);
		}

		public double AbsoluteArrowCapWidth
		{
			get => RelativeArrowCapWidth * Radius;
			set { if (Math.Abs(Radius) > 1e-9) RelativeArrowCapWidth = value / Radius; }
		}

		public static readonly AutomatedPropertyKey ArrowCapLengthPropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public double ArrowCapLength { get => (double)GetValue(ArrowCapLengthPropertyKey); set => SetValue(ArrowCapLengthPropertyKey, value); }

		public double RelativeArrowCapLength
		{
			get => MathUtilities.Clamp(ArrowCapLength, 0, 1);
			set => ArrowCapLength = MathUtilities.Clamp(value, 0, 1);
		}

		/// <summary>
		/// Measured against the absolute total length: with Radius 100, total 0.2 and cap 0.4, the
		/// cap is 0.4 × 20 = 8.
		/// </summary>
		public double AbsoluteArrowCapLength
		{
			get => RelativeArrowCapLength * AbsoluteArrowTotalLength;
			set { if (Math.Abs(Radius) > 1e-9) RelativeArrowCapLength = value / AbsoluteArrowTotalLength; }
		}

		/// <summary>
		/// EllipseCyclePart checks for Backward and DoubleSide and draws the forward arrow for any
		/// other value.
		/// </summary>
		public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey(ArrowCycleKind.Common);

		[AutomatedProperty(IsNotNull = true)]
		[UpdatesLayout]
		[UpdatesVisuals]
		public EllipseCycleKind Kind { get => (EllipseCycleKind)GetValue(KindPropertyKey); set => SetValue(KindPropertyKey, value); }
	}
}
