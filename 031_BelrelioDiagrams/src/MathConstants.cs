namespace Belrelio.Diagrams
{
    /// <summary>
    /// Angles in radians, as GeometryUtilities gives them.
    /// </summary>
    public static class MathConstants
    {
        public const double RightAngle = System.Math.PI / 2;
        public const double StraightAngle = System.Math.PI;
    }
}
