/*
 * Binary logical-and node; the default Calculator converts both operands to bool and skips the
 * right one when the left is false.
 */
namespace Belrelio.Expressions
{
    public sealed class AndOperator : Operator
    {
        public AndOperator(AtomExpression arg1,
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
