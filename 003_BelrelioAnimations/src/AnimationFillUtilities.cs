/*
 * Blends two fills at a fractional point between them. TransitionalFill picks a strategy from the
 * runtime types of the two fills. Two solids blend their colours. A multi-step linear gradient
 * paired with a solid has each stop colour pulled toward the solid. Two such gradients blend their
 * end points and their stops pair by pair, and any other pair switches abruptly at the end. All
 * blending comes down to the linear interpolation in TransitionalNumber, TransitionalPoint and
 * TransitionalColor, where portion 0 gives the start value and 1 the end value.
 */
using Belrelio.Drawing;
using System;
using System.Linq;

namespace Belrelio.Animations
{
    #region Using Directives

    #endregion //Using Directives

    /// <summary>
    /// A class holding implementations of various animation functions.
    /// </summary>
    public static class AnimationFillUtilities
    {
        #region Private Fields

        #endregion //Private Fields

        #region Public Methods

        /// <summary>
        /// Gets the interpolated value between ther provided fills.
        /// </summary>
        /// <param name="startFill">The start fill.</param>
        /// <param name="endFill">The end fill.</param>
        /// <param name="portion">The portion. Must be in the range [0,1]</param>
        /// <returns>The portion fill. Note that null may be returned, meaning that the fill is invallid or incomparable</returns>
        public static FillPattern TransitionalFill(FillPattern startFill, FillPattern endFill, double portion)
        {
            if (startFill == null && endFill == null)
                return null;
            // Only one side can be null here; it is treated as FillPattern.Transparent so the type
            // checks below still see a fill.
            startFill = startFill ?? FillPattern.Transparent;
            endFill = endFill     ?? FillPattern.Transparent;

            SolidFill startSolid = startFill as SolidFill;
            SolidFill endSolid   = endFill   as SolidFill;
            if (startSolid != null && endSolid != null)
            {
                return TransitionalSolid(startSolid, endSolid, portion);
            }
            else if (endSolid != null && startFill is MultiStepLinearFill)
            {
                return TransitionalGradient(startFill as MultiStepLinearFill, endSolid, portion);
            }
            else if (startSolid != null && endFill is MultiStepLinearFill)
            {
                // The gradient is always the fill that gets recoloured, so when it is the end fill
                // the arguments swap and the portion is inverted: at portion 0 every stop takes
                // the start solid's colour, and at 1 the stops keep the gradient's own colours.
                return TransitionalGradient(endFill as MultiStepLinearFill, startSolid, 1-portion);
            }
            else if (startFill is MultiStepLinearFill && endFill is MultiStepLinearFill)
            {
                return TransitionalGradient(startFill as MultiStepLinearFill, endFill as MultiStepLinearFill, portion);
            }
            else
            {
                // Pairs that cannot be blended keep the start fill until the portion reaches 1,
                // then jump to the end fill.
                if (portion < 1) return startFill;
                return endFill;
            }
        }

        private static FillPattern TransitionalSolid(SolidFill startFill, SolidFill endFill, double portion)
        {
            return new SolidFill(TransitionalColor(startFill.Color, endFill.Color, portion));
        }

        private static FillPattern TransitionalGradient(GradientFillBase startFill, SolidFill endFill, double portion)
        {
            GradientFillBase result = (GradientFillBase)startFill.Clone();
            // Each stop keeps its offset while its colour moves toward the solid colour by the
            // same portion.
            for (int i = 0; i < result.Stops.Count; i++)
            {
                result.Stops[i].Color = TransitionalColor(result.Stops[i].Color, endFill.Color, portion);
            }
            return result;
        }

        private static FillPattern TransitionalGradient(MultiStepLinearFill startFill, MultiStepLinearFill endFill, double portion)
        {
            MultiStepLinearFill result = new MultiStepLinearFill();
            result.StartPoint = TransitionalPoint(startFill.StartPoint, endFill.StartPoint, portion);
            result.EndPoint   = TransitionalPoint(startFill.EndPoint, endFill.EndPoint, portion);
            // Stops are paired by index, so the result has as many stops as the shorter gradient
            // and the extra stops of the longer one are dropped; offsets are clamped to [0,1] in
            // case portion lies outside that range.
            for (int i = 0; i < Math.Min(startFill.Stops.Count, endFill.Stops.Count); i++)
            {
                result.Stops.Add(new GradientFillStop(
                        TransitionalColor(startFill.Stops[i].Color, endFill.Stops[i].Color, portion),
                        MathUtilities.Clamp(TransitionalNumber(startFill.Stops[i].Offset, endFill.Stops[i].Offset, portion), 0, 1)
                    ));
            }
            return result;
        }

        public static Vector2D TransitionalPoint(Vector2D v1, Vector2D v2, double portion)
        {
            return v1 + (v2 - v1) * portion;
        }

        public static double TransitionalNumber(double v1, double v2, double portion)
        {
            return v1 + (v2 - v1) * portion;
        }

        public static Color TransitionalColor(Color startColor, Color endColor, double portion)
        {
            // Each channel, alpha included, is interpolated on its own and clamped to 0..255
            // before the byte cast, so a portion outside [0,1] cannot wrap around; for example
            // alpha 0 to 200 at portion 0.25 gives 50.
            byte a = (byte)MathUtilities.Clamp(startColor.A + (endColor.A - startColor.A) * portion, 0, 255);
            byte r = (byte)MathUtilities.Clamp(startColor.R + (endColor.R - startColor.R) * portion, 0, 255);
            byte g = (byte)MathUtilities.Clamp(startColor.G + (endColor.G - startColor.G) * portion, 0, 255);
            byte b = (byte)MathUtilities.Clamp(startColor.B + (endColor.B - startColor.B) * portion, 0, 255);
            return Color.FromArgb(a, r, g, b);
        }
        /// <summary>
        /// Creates a gradient fill base with the specified number of stops.
        /// </summary>
        /// <param name="stopCount">The number of stops.</param>
        /// <returns></returns>
        public static MultiStepLinearFill CreateMultiGradient(int stopCount)
        {
            MultiStepLinearFill result = new MultiStepLinearFill();
            // A stopCount of zero or less yields a gradient with no stops.
            for (int i = 0; i < stopCount; i++)
            {
                result.Stops.Add(new GradientFillStop());
            }
            return result;
            
        }
        #endregion //Public Methods

        #region Event Handlers

        #endregion //Event Handlers
    }
}
