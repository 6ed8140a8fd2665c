namespace Belrelio.Drawing
{
    /// <summary>
    /// Represents undo unit for automated properties.
    /// </summary>
    public class AutomatedPropertyUndoUnit : UndoUnit
    {
        private Automated target;
        private AutomatedPropertyKey property;
        private object newValue;
        private object oldValue;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AutomatedPropertyUndoUnit"/> class.
        /// </summary>
        /// <param name="target">A target.</param>
        /// <param name="property">A property.</param>
        /// <param name="newValue">A new value.</param>
        /// <param name="oldValue">A old value.</param>
        public AutomatedPropertyUndoUnit(Automated target, AutomatedPropertyKey property, object newValue, object oldValue)
        {
            // Values are stored as given. Note that the constructor takes the new value before the
            // old one.
            this.target = target;
            this.newValue = newValue;
            this.oldValue = oldValue;
            this.property = property;
        }
        
        /// <summary>
        /// See UndoUnit.
        /// </summary>
        public override void Undo()
        {
            // Undo writes oldValue and Redo writes newValue, whatever the current value is.
            // Calling either twice simply writes the same value again.
            target.SetValue(property, oldValue);
        }
        
        /// <summary>
        /// See UndoUnit.
        /// </summary>
        public override void Redo()
        {
            target.SetValue(property, newValue);
        }
    }
}
