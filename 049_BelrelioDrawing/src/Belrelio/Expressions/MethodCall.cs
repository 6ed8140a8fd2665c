using System.Collections.Generic;

namespace Belrelio.Expressions
{
    /// <summary>
    /// Represents a call of a method on a target, written as target.Method(arg1, arg2, ...).
    /// </summary>
    public sealed class MethodCall : AtomExpression
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of MethodCall class.
        /// </summary>
        /// <param name="target">
        /// The expression whose method is called.
        /// </param>
        /// <param name="methodName">
        /// The name of the method.
        /// </param>
        /// <param name="arguments">
        /// The argument expressions, in the order written.
        /// </param>
        public MethodCall(AtomExpression target, string methodName, IList<AtomExpression> arguments)
        {
            Target = target;
            MethodName = methodName;
            Arguments = arguments;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the expression whose method is called.
        /// </summary>
        public AtomExpression Target
        {
            get; private set;
        }

        /// <summary>
        /// Gets the name of the method.
        /// </summary>
        public string MethodName
        {
            get; private set;
        }

        /// <summary>
        /// Gets the argument expressions.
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
