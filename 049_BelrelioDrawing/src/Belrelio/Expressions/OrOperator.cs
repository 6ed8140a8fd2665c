/*
 * Binary logical-or node; the default Calculator converts operands to bool and skips the right one
 * when the left is true.
 */
namespace Belrelio.Expressions
{
    public class OrOperator : Operator
    {
        public OrOperator(AtomExpression arg1,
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
