/*
 * Maps each easing kind to a GSAP ease name through the easing visitor: linear becomes
 * Power0.easeNone, and the three quadratic kinds become Power1 easeIn, easeOut and easeInOut. A
 * single shared instance handles every call through GetEasingString, which passes a null argument
 * that no Visit reads. Discrete easing has no GSAP name and throws, so callers have to filter it
 * out first.
 */
using System;

namespace Belrelio.Animations.Render
{
    public class GSAPEasingRenderer : IEasingVisitor<string, object>
    {
        public static readonly GSAPEasingRenderer Instance = new GSAPEasingRenderer();

        public static string GetEasingString(Easing easing)
        {
            return easing.Accept(Instance, null);
        }

        public string Visit(LinearEasing linearEasing, object arg)
        {
            return "Power0.easeNone";
        }

        public string Visit(DiscreteEasing discreteEasing, object arg)
        {
            //GSAP has no discrete ease
            throw new NotSupportedException();
        }

        public string Visit(EasyInQuadEasing easyInQuadEasing, object arg)
        {
            return "Power1.easeIn";
        }

        public string Visit(EasyOutQuadEasing easyOutQuadEasing, object arg)
        {
            return "Power1.easeOut";
        }

        public string Visit(EasyInOutQuadEasing easyInOutQuadEasing, object arg)
        {
            return "Power1.easeInOut";
        }
    }
}
