namespace Belrelio.Expressions
{
    /// <summary>
    /// A function that an expression can call by name.
    /// </summary>
    public interface IFunction
    {
        /// <summary>
        /// Evaluates the function call. The function evaluates the arguments of the call itself.
        /// </summary>
        /// <param name="exp">
        /// The call, with the function name and the argument expressions.
        /// </param>
        /// <param name="calculator">
        /// The calculator to evaluate the arguments with.
        /// </param>
        /// <param name="site">
        /// A IExpressionSite object, or null.
        /// </param>
        /// <returns>
        /// The result of the function.
        /// </returns>
        object Evaluate(FunctionCall exp, ICalculator<object> calculator, IExpressionSite site);
    }
}
