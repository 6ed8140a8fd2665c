namespace Belrelio.Expressions
{
    /// <summary>
    /// Represents a member access without arguments, written as target.Property.
    /// </summary>
    public sealed class PropertyReference : AtomExpression
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of PropertyReference class.
        /// </summary>
        /// <param name="target">
        /// The expression whose property is read.
        /// </param>
        /// <param name="propertyName">
        /// The name of the property.
        /// </param>
        public PropertyReference(AtomExpression target, string propertyName)
        {
            Target = target;
            PropertyName = propertyName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the expression whose property is read.
        /// </summary>
        public AtomExpression Target
        {
            get; private set;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        public string PropertyName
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
