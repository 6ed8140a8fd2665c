/*
 * Base for objects that can be frozen: subclasses guard their mutators with CheckIsNotSealed, and
 * GetSealed returns the object itself when it is already sealed, or else a sealed clone that
 * leaves the original writable.
 */
using System;

namespace Belrelio
{
    public abstract class Immutable
	{
		public abstract Immutable Clone ();

		private bool isSealed;
		public bool IsSealed {get {return isSealed;}}

		/// <summary>
		/// Sealing is one-way, and nothing here clears the flag.
		/// </summary>
		protected internal virtual void SealInternal ()
		{
			this.isSealed = true;
		}

		protected void CheckIsNotSealed ()
		{
			if (this.isSealed)
				throw new InvalidOperationException ("Object is sealed");
		}
		
		public T Clone <T> () where T : Immutable
		{
			return (T) Clone();
		}
		
		internal Immutable GetSealed ()
		{
			if (isSealed)
				return this;
				
			Immutable clone = this.Clone();
			clone.Seal ();
			return clone;
		}
	}
}
