namespace Belrelio.Expressions
{
    /// <summary>
    /// Supplies an expression with the objects and functions that it refers to by name, and with
    /// the angle units of the trigonometric functions.
    /// </summary>
    public interface IExpressionSite
    {
        /// <summary>
        /// Gets the units of the angles taken and returned by the trigonometric functions.
        /// </summary>
        AngleUnits AngleUnits { get; }

        /// <summary>
        /// Returns the object with the specified name.
        /// </summary>
        /// <param name="name">
        /// The name written in the expression.
        /// </param>
        object GetObject(string name);

        /// <summary>
        /// Returns the function with the specified name, or null to fall back to the built-in
        /// functions.
        /// </summary>
        /// <param name="name">
        /// The name of the function.
        /// </param>
        IFunction GetFunction(string name);
    }
}
