/*
 * Binary inequality node; the default Calculator returns the negation of object.Equals on the
 * operands, without converting them.
 */
namespace Belrelio.Expressions
{
    public class NotEqualsOperator : Operator
    {
        public NotEqualsOperator(AtomExpression arg1,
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
