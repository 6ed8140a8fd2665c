namespace Belrelio.Expressions
{
    /// <summary>
    /// Logical negation node, written as prefix 'not' or '!'. The operand is converted to bool.
    /// </summary>
    public sealed class NotOperator : UnaryOperator
    {
        public NotOperator(AtomExpression arg)
            : base(arg)
        {
        }

        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            return calculator.Calculate(this, site);
        }
    }
}
