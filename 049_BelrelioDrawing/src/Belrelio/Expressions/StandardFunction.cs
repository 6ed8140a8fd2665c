using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Expressions
{
    /// <summary>
    /// Base of the functions that take the values of all their arguments. The arguments are
    /// evaluated in order before the function body runs.
    /// </summary>
    public abstract class StandardFunction : IFunction
    {
        #region Methods

        /// <summary>
        /// Evaluates the function from the values of its arguments.
        /// </summary>
        /// <param name="name">
        /// The name the function was called by.
        /// </param>
        /// <param name="parameters">
        /// The values of the arguments.
        /// </param>
        protected abstract object Evaluate(string name, IList<object> parameters);

        #endregion

        #region IFunction implementation

        public object Evaluate(FunctionCall exp, ICalculator<object> calculator, IExpressionSite site)
        {
            return Evaluate(exp.FunctionName,
                Calculator.CalculateArguments(exp.Arguments, site, calculator).ToList());
        }

        #endregion
    }
}
