namespace Belrelio.Drawing
{
    /// <summary>
    /// Represents some property defined in a model object.
    /// </summary>
    internal class PropertyOperation
    {
        /// <summary>
        /// Holds one recorded change to Target, moving from StartValue to EndValue. Nothing here is
        /// checked, so any member may be null, and PropertyName and AutomatedProperty are not kept
        /// in step.
        /// </summary>
        public PropertyOperation()
        {
        }

        /// <summary>
        /// Gets or sets the AutomatedProperty.
        /// </summary>
        /// <value>The AutomatedProperty.</value>
        public AutomatedPropertyKey AutomatedProperty { get; set; }

        /// <summary>
        /// Gets or sets the EndValue.
        /// </summary>
        /// <value>The EndValue.</value>
        public object EndValue { get; set; }

        /// <summary>
        /// Gets or sets the PropertyName.
        /// </summary>
        /// <value>The PropertyName.</value>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the StartValue.
        /// </summary>
        /// <value>The StartValue.</value>
        public object StartValue { get; set; }

        /// <summary>
        /// Gets or sets the Target.
        /// </summary>
        /// <value>The Target.</value>
        public object Target { get; set; }
    }
}
