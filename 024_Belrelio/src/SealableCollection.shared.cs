/*
 * A collection that can be frozen: after Seal, every insert, set, remove or clear throws
 * InvalidOperationException, and sealing reaches each item held.
 */
using System;
using System.Collections.ObjectModel;

namespace Belrelio {
	public abstract class SealableCollection<T>: Collection<T> where T: Sealable {
		private bool isSealed;
		public bool IsSealed { get { return isSealed; } }
		public void Seal() {
			// The flag is set before the items are sealed, so the collection already refuses
			// changes while that happens.
			isSealed = true;
			foreach(T item in this)
				item.Seal();
		}

		protected void CheckIsNotSealed() {
			if(isSealed)
				throw new InvalidOperationException("Object is sealed");
		}

		protected override void InsertItem(int index, T item) {
			CheckIsNotSealed();
			base.InsertItem(index, item);
		}

		protected override void ClearItems() {
			CheckIsNotSealed();
			base.ClearItems();
		}

		protected override void RemoveItem(int index) {
			CheckIsNotSealed();
			base.RemoveItem(index);
		}

		protected override void SetItem(int index, T item) {
			CheckIsNotSealed();
			base.SetItem(index, item);
		}

		/// <summary>
		/// Adds a clone of each item to target through Add, so a sealed target throws; the seal
		/// state itself is not copied.
		/// </summary>
		public void CloneTo(SealableCollection<T> target) {
			foreach(T item in this)
				target.Add(item.GetTypedClone());
		}
	}
}
