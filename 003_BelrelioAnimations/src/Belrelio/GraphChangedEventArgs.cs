/*
 * Describes one change to the object graph: its kind, the target object, the property name, new
 * and old values, and an index. The setters are private, so all values are fixed at construction.
 */
using System;

namespace Belrelio
{
    public class GraphChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Arguments are positional in this order: change type, target, property name, new value,
        /// old value, index. Note that new comes before old.
        /// </summary>
        public GraphChangedEventArgs(GraphChange changeType, object target, string propertyName, object newValue, object oldValue, int index)
        {
            Target = target;
            PropertyName = propertyName;
            ChangeType = changeType;
            NewValue = newValue;
            OldValue = oldValue;
            Index = index;
        }

        public object Target { get; private set; }

        public object NewValue { get; private set; }

        public object OldValue { get; private set; }

        public int Index { get; private set; }

        public string PropertyName { get; private set; }

        public GraphChange ChangeType { get; private set; }
    }
}
