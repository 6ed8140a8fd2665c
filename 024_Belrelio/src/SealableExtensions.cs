using System;

namespace Belrelio
{
    /// <summary>
    /// Typed helpers over Sealable. Seal seals in place and returns the same instance, and
    /// GetSealedVersion passes null through. ChangeAndSeal clones the object, applies the change to
    /// the clone and seals it, so the source is left untouched.
    /// </summary>
    public static class SealableExtensions
    {
        public static T Seal<T>(this T sealable) where T : Sealable
        {
            sealable.SealInternal();
            return sealable;
        }

        public static T GetSealedVersion<T>(this T sealable) where T : Sealable
        {
            if (sealable == null)
            {
                return null;
            }
            // The 'as T' yields null if a subclass's Clone returns an object of a different type.
            return sealable.GetSealed() as T;
        }

        public static T GetTypedClone<T>(this T sealable) where T : Sealable
        {
            return (T)sealable.Clone();
        }

        public static T ChangeAndSeal<T>(this T obj, Action<T> change) where T : Sealable
        {
            T clone = obj.GetTypedClone();
            change(clone);
            clone.Seal();
            return clone;
        }
    }
}
