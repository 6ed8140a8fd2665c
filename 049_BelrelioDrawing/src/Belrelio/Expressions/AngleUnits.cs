namespace Belrelio.Expressions
{
    /// <summary>
    /// Units in which the trigonometric functions take and return angles.
    /// </summary>
    public enum AngleUnits
    {
        Radians,
        Degrees
    }
}
