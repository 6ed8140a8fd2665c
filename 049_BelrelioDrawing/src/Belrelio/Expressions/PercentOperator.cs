namespace Belrelio.Expressions
{
    /// <summary>
    /// Percent node, written as postfix '%'. The calculator scales the operand by 0.01 and by the
    /// base of the enclosing operator, so 200 + 10% is 220 and 50 * 10% is 5.
    /// </summary>
    public sealed class PercentOperator : UnaryOperator
    {
        public PercentOperator(AtomExpression arg)
            : base(arg)
        {
        }

        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            return calculator.Calculate(this, site);
        }
    }
}
