namespace Belrelio.Expressions
{
    /// <summary>
    /// Base of the binary nodes: holds the left and the right operand. Each derived node dispatches
    /// to the calculator overload for its own type.
    /// </summary>
    public abstract class Operator : AtomExpression
    {
        #region Constructor

        /// <summary>
        /// Initializes the operator with its two operands.
        /// </summary>
        /// <param name="arg1">
        /// The left operand.
        /// </param>
        /// <param name="arg2">
        /// The right operand.
        /// </param>
        protected Operator(AtomExpression arg1, AtomExpression arg2)
        {
            Arg1 = arg1;
            Arg2 = arg2;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the left operand.
        /// </summary>
        public AtomExpression Arg1
        {
            get; private set;
        }

        /// <summary>
        /// Gets the right operand.
        /// </summary>
        public AtomExpression Arg2
        {
            get; private set;
        }

        #endregion
    }
}
