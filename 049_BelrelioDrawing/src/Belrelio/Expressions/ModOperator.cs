/*
 * Binary remainder node; the default Calculator applies the C# % operator to both operands
 * converted to double.
 */
namespace Belrelio.Expressions
{
    public class ModOperator : Operator
    {
        public ModOperator(AtomExpression arg1,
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
