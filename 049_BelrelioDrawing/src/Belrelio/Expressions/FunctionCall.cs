using System.Collections.Generic;

namespace Belrelio.Expressions
{
    /// <summary>
    /// Represents a call of a function by name, written as name(arg1, arg2, ...). The calculator
    /// looks the function up in the expression site first and then in the built-in functions.
    /// </summary>
    public sealed class FunctionCall : AtomExpression
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of FunctionCall class.
        /// </summary>
        /// <param name="functionName">
        /// The name of the function.
        /// </param>
        /// <param name="arguments">
        /// The argument expressions, in the order written.
        /// </param>
        public FunctionCall(string functionName, IList<AtomExpression> arguments)
        {
            FunctionName = functionName;
            Arguments = arguments;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the function.
        /// </summary>
        public string FunctionName
        {
            get; private set;
        }

        /// <summary>
        /// Gets the argument expressions. They are not evaluated before the function asks for
        /// them.
        /// </summary>
        public IList<AtomExpression> Arguments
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
