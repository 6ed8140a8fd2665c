namespace Belrelio.Expressions
{
    /// <summary>
    /// Factorial node, written as postfix '!', e.g. 5! is 120.
    /// </summary>
    public sealed class FactorialOperator : UnaryOperator
    {
        public FactorialOperator(AtomExpression arg)
            : base(arg)
        {
        }

        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            return calculator.Calculate(this, site);
        }
    }
}
