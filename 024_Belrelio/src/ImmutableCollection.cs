/*
 * Collection of Immutable items that rejects insert, set, remove and clear with
 * InvalidOperationException once sealed; sealing it also seals each item it holds.
 */
using System;
using System.Collections.ObjectModel;

namespace Belrelio
{
	public abstract class ImmutableCollection <T> : Collection <T>
		where T : Immutable
	{
		
		private bool isSealed;
		public bool IsSealed {get {return isSealed;}}
		
		public void Seal ()
		{
			this.isSealed = true;
			// No later item can miss this step, because InsertItem throws once the flag is set.
			foreach (T item in this)
				item.Seal ();
		}

		protected void CheckIsNotSealed ()
		{
			if (this.isSealed)
				throw new InvalidOperationException ("Object is sealed");
		}

		protected override void InsertItem (int index, T item)
		{
			this.CheckIsNotSealed ();
			base.InsertItem (index, item);
		}

		protected override void ClearItems ()
		{
			this.CheckIsNotSealed ();
			base.ClearItems ();
		}

		protected override void RemoveItem (int index)
		{
			this.CheckIsNotSealed ();
			base.RemoveItem (index);
		}

		protected override void SetItem (int index, T item)
		{
			this.CheckIsNotSealed ();
			base.SetItem (index, item);
		}
		
		/// <summary>
		/// Appends a clone of each item to target without clearing what target already holds; Add
		/// throws if target is sealed.
		/// </summary>
		public void CloneTo (ImmutableCollection <T> target)
		{
			foreach (T item in this)
				target.Add (item.Clone <T> ());
		}
	}
}
