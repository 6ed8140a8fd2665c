// Stand-in for Java's java.lang.Class (Mono.Android's Java.Lang.Class): the name of an object's type.
using System;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        readonly Type type;

        internal Class(Type type)
        {
            this.type = type;
        }

        public string CanonicalName { get { return type.FullName.Replace('+', '.'); } }
    }
}
