using System;


namespace Belrelio.Dispatch
{
    /// <summary>
    /// Dispatch class for classes
    /// </summary>
    [ExcludeDocumentation]
    internal class ClassDispatchRule : DispatchRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClassDispatchRule" /> class.
        /// </summary>
        /// <param name="type">The type.</param>
        public ClassDispatchRule(Type type)
        {
            // Only classes are accepted, since precedence walks the BaseType chain and never
            // reaches an interface.
            if (!type.IsClass)
            {
                throw new ArgumentException();
            }

            this.Type = type;
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type Type { get; private set; }

        /// <summary>
        /// Matches the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>True if it matches.</returns>
        public override bool Match(object key)
        {
            // A key may be a Type or an instance; instances use their runtime type.
            Type keyType = key as Type ?? key.GetType();
            return this.Type.IsAssignableFrom(keyType);
        }

        /// <summary>
        /// Returns the distance between key and actual class
        /// Lower values are better, 0 is ideal
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The precedence.</returns>
        public override int GetPrecedence(object key)
        {
            int precedence = 0;
            Type keyType = key as Type ?? key.GetType();
            // Valid only after Match; otherwise keyType reaches null and throws. Rule Base, key C
            // : B : Base gives 2.
            while (keyType != this.Type)
            {
                keyType = keyType.BaseType;
                precedence++;
            }

            return precedence;
        }
    }
}
