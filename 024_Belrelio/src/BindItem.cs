/*
 * Pairs a value with a display label for binding: ToString yields the label, while equality and
 * hashing use only the value, so two items with different labels but equal values are equal.
 */
using System;

namespace Belrelio
{
    public class BindItem<T>
    {
        public BindItem(T value, string displayName)
        {
            this.Value = value;
            this.DisplayName = displayName;
        }

        public T Value { get; private set; }

        public String DisplayName { get; private set; }

        public override bool Equals(Object obj)
        {
            var item = obj as BindItem<T>;

            return item != null && Object.Equals(this.Value, item.Value);
        }

        public override int GetHashCode()
        {
            // A null value hashes to 0, consistent with Object.Equals treating two null values as
            // equal.
            if (this.Value != null)
                return this.Value.GetHashCode();

            return 0;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
