using System;

namespace Belrelio
{
    /// <summary>
    /// Objects of this type can be frozen: once sealed, subclasses call CheckIsNotSealed before a
    /// change so the change throws instead of mutating. GetSealed returns the object itself if it
    /// is already sealed, and otherwise a sealed clone, which leaves the original mutable.
    /// </summary>
    public abstract class Sealable
    {
        public abstract Sealable Clone();

        public bool IsSealed
        {
            get
            {
                return isSealed;
            }
        }

        protected internal virtual void SealInternal()
        {
            isSealed = true;
        }

        protected void CheckIsNotSealed()
        {
            if (isSealed)
            {
                throw new InvalidOperationException("Object is sealed");
            }
        }

        internal Sealable GetSealed()
        {
            if (isSealed)
            {
                return this;
            }
            Sealable clone = Clone();
            clone.Seal();
            return clone;
        }

        private bool isSealed;
    }
}
