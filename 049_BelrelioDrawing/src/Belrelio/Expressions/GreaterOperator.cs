/*
 * Binary greater-than node; the default Calculator converts both operands to double and returns
 * the bool result of the comparison.
 */
namespace Belrelio.Expressions
{
    public class GreaterOperator : Operator
    {
        public GreaterOperator(AtomExpression arg1,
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
