/*
 * Binary equality node; the default Calculator compares the evaluated operands with object.Equals,
 * without converting them to a common type.
 */
namespace Belrelio.Expressions
{
    public sealed class EqualsOperator : Operator
    {
        public EqualsOperator(AtomExpression arg1,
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
