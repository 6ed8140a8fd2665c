namespace Belrelio.Expressions
{
    /// <summary>
    /// Represents a constant value (number, string literal and so on) in the expression.
    /// </summary>
    public sealed class Constant : AtomExpression
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of Constant class with the specified value.
        /// </summary>
        /// <param name="value"></param>
        public Constant(object value)
        {
            // The value is stored as given. How it is interpreted is left to the calculator.
            Value = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value of the constant.
        /// </summary>
        public object Value
        {
            get; private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Calculates the constant value.
        /// </summary>
        /// <param name="site">
        /// Ignored argument.
        /// </param>
        /// <param name="calculator">
        /// A ICalculator object.
        /// </param>
        /// <returns>
        /// The constant value.
        /// </returns>
        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            // The site is passed through even though a constant does not need it, so a custom
            // calculator can still use it.
            return calculator.Calculate(this, site);
        }

        #endregion
    }
}
