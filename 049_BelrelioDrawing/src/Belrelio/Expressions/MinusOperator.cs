/*
 * Binary subtraction node; the default Calculator subtracts Vector2D pairs or doubles, using the
 * left value as the percent base.
 */
namespace Belrelio.Expressions
{
    public class MinusOperator : Operator
    {
        public MinusOperator(AtomExpression arg1,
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
