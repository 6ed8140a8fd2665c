/*
 * Binary multiplication node; the default Calculator scales a Vector2D by a number or multiplies
 * two numbers as doubles.
 */
namespace Belrelio.Expressions
{
    public class MultiplyOperator : Operator
    {
        public MultiplyOperator(AtomExpression arg1,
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
