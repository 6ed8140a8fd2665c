namespace Belrelio.Expressions
{
    /// <summary>
    /// Represents a name in the expression. The calculator asks the expression site for the object
    /// of that name.
    /// </summary>
    public sealed class ObjectReference : AtomExpression
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of ObjectReference class with the specified name.
        /// </summary>
        /// <param name="objectName">
        /// The name of the object.
        /// </param>
        public ObjectReference(string objectName)
        {
            ObjectName = objectName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the object.
        /// </summary>
        public string ObjectName
        {
            get; private set;
        }

        #endregion

        #region Methods

        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            return calculator.Calculate(this, site);
        }

        #endregion
    }
}
