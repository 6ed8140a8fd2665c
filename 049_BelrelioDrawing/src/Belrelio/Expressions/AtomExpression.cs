namespace Belrelio.Expressions
{
    /// <summary>
    /// Represents an term/operator of the expression.
    /// </summary>
    public abstract class AtomExpression
    {
        #region Constructor

        /// <summary>
        /// The internal constructor means that only this assembly can define new kinds of node.
        /// </summary>
        internal AtomExpression()
        {
        }

        #endregion
        #region Methods

        /// <summary>
        /// Calculates the specified term/operator.
        /// </summary>
        /// <param name="site">
        /// A IExpressionSite object.
        /// </param>
        /// <param name="calculator">
        /// The ICalculator object to use for the evaluating.
        /// </param>
        /// <returns>
        /// The calculated object.
        /// </returns>
        /// <exception cref="CalculateException">
        /// Evaluating of the expression failed.
        /// </exception>
        public abstract T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator);

        /// <summary>
        /// Calculates the specified term/operator using the default calculator.
        /// </summary>
        /// <param name="site">
        /// A IExpressionSite object.
        /// </param>
        /// <returns>
        /// The calculated object.
        /// </returns>
        /// <exception cref="CalculateException">
        /// Evaluating of the expression failed.
        /// </exception>
        public object Evaluate(IExpressionSite site)
        {
            // Evaluates with the shared Calculator.Default instance, which carries the percent
            // base state used during evaluation.
            return Evaluate<object>(site,Calculator.Default);
        }

        #endregion       
    }

}
