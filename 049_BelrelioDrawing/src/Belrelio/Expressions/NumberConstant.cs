namespace Belrelio.Expressions
{
    /// <summary>
    /// Represents a number literal of the expression. The text is kept as written and converted
    /// by the calculator.
    /// </summary>
    public sealed class NumberConstant : AtomExpression
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of NumberConstant class with the text of the number.
        /// </summary>
        /// <param name="value">
        /// The number as written, with '.' as the decimal separator.
        /// </param>
        public NumberConstant(string value)
        {
            Value = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the text of the number.
        /// </summary>
        public string Value
        {
            get; private set;
        }

        #endregion

        #region Methods

        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            return calculator.Calculate(this, site);
        }

        #endregion
    }
}
