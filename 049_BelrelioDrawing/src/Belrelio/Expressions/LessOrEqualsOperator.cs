/*
 * Binary less-or-equal node; the default Calculator converts both operands to double and returns
 * the bool result of <=.
 */
namespace Belrelio.Expressions
{
    public class LessOrEqualsOperator : Operator
    {
        public LessOrEqualsOperator(AtomExpression arg1,
            AtomExpression arg2)
            : base(arg1, arg2)
        {
        }

        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            return calculator.Calculate(this, site);
        }
    }
}
