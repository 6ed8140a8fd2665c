/*
 * Binary division node; the default Calculator divides a number or Vector2D by a number, and
 * percents on the right use base 1.0.
 */
namespace Belrelio.Expressions
{
    public sealed class DivideOperator : Operator
    {
        public DivideOperator(AtomExpression arg1,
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
