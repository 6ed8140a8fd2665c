/*
 * Binary string-join node; the default Calculator converts both operands to string and
 * concatenates them left to right.
 */
namespace Belrelio.Expressions
{
    public sealed class ConcatOperator : Operator
    {
        public ConcatOperator(AtomExpression arg1,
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
