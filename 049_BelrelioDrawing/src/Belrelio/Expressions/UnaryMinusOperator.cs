namespace Belrelio.Expressions
{
    /// <summary>
    /// Negation node, written as prefix '-'. Negates a number or a vector.
    /// </summary>
    public sealed class UnaryMinusOperator : UnaryOperator
    {
        public UnaryMinusOperator(AtomExpression arg)
            : base(arg)
        {
        }

        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            return calculator.Calculate(this, site);
        }
    }
}
