/*
 * Base for the ER shapes: it holds the IsWeak flag and derives the Clearance inset and text
 * margins that the subclasses' double outlines depend on.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.ER
{
    public abstract class ErBase : TextBlockBase
    {
        public static readonly AutomatedPropertyKey IsWeakPropertyKey = new();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals]
        public bool IsWeak
        {
            get => (bool)GetValue(IsWeakPropertyKey);
            set => SetValue(IsWeakPropertyKey, value);
        }

        protected double CornerRadius => 5;
        /// <summary>
        /// Clearance is 5% of the shorter side, clamped to 3..7, so 200×160 gives 8, which is
        /// clamped to 7, and 100×40 gives 2, which is raised to 3.
        /// </summary>
        protected double Clearance => MathUtilities.Clamp(Math.Min(Size.X, Size.Y) * 0.05, 3, 7);

        public override Margins DefaultTextMargins
        {
            get
            {
                if (IsWeak == false)
                    return new Margins(4);
                else
                    return new Margins(4 + Clearance);
            }
        }
    }
}
