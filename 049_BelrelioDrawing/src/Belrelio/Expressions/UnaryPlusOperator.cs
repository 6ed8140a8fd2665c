namespace Belrelio.Expressions
{
    /// <summary>
    /// Prefix '+' node. The calculator returns the operand unchanged.
    /// </summary>
    public sealed class UnaryPlusOperator : UnaryOperator
    {
        public UnaryPlusOperator(AtomExpression arg)
            : base(arg)
        {
        }

        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            return calculator.Calculate(this, site);
        }
    }
}
