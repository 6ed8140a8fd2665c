namespace Belrelio.Expressions
{
    /// <summary>
    /// Base of the nodes with one operand: prefix operators (not, unary minus and plus) and postfix
    /// operators (factorial, percent).
    /// </summary>
    public abstract class UnaryOperator : AtomExpression
    {
        #region Constructor

        /// <summary>
        /// Initializes the operator with its operand.
        /// </summary>
        /// <param name="arg">
        /// The operand.
        /// </param>
        protected UnaryOperator(AtomExpression arg)
        {
            Arg = arg;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the operand.
        /// </summary>
        public AtomExpression Arg
        {
            get; private set;
        }

        #endregion
    }
}
