/*
 * Implements nodes of an object graph in which each object has at most one owner, and changes
 * travel upward through that chain. The three setter helpers differ only in what they store: the
 * value as given, the value after taking ownership of it, or a sealed version of it. Each accepted
 * change raises GraphChanged on this object and every ancestor, then the standard PropertyChanged
 * event, and then an invalidation if a mode other than None was given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belrelio.Drawing;

namespace Belrelio
{
	public class CoreObject : INotifyPropertyChanged
	{
		CoreObject owner;

		protected bool SetProperty<T>(ref T storage, T value, InvalidateMode mode = InvalidateMode.None, [CallerMemberName] string propertyName = null)
		{
			if (Object.Equals(storage, value))
				return false;

			var old = storage;

			storage = value;
			RaisePropertyChanged(propertyName, value, old, mode);

			return true;
		}

		protected bool SetOwnedProperty<T>(ref T storage, T value, InvalidateMode mode = InvalidateMode.None, [CallerMemberName] string propertyName = null) where T : CoreObject
		{
			if (Object.Equals(storage, value))
				return false;

			var old = storage;

			storage = value;
			// The old child is released before the new one is claimed, because the Owner setter
			// throws when an object that already has an owner is given another one.
			if (old != null)
				old.Owner = null;
			if (value != null)
				value.Owner = this;
			RaisePropertyChanged(propertyName, value, old, mode);

			return true;
		}

		protected bool SetSealableProperty<T>(ref T storage, T value, InvalidateMode mode = InvalidateMode.None, [CallerMemberName] string propertyName = null) where T : Sealable
		{
			if (Object.Equals(storage, value))
				return false;
			
			var old = storage;

			// Listeners and the stored field both get the sealed version, not the object the
			// caller passed in.
			if (value != null)
				value = value.GetSealedVersion();
			storage = value;
			RaisePropertyChanged(propertyName, value, old, mode);

			return true;
		}

		private void RaisePropertyChanged(string propertyName, object value, object oldValue, InvalidateMode mode)
		{
			OnPropertyChanged(this, propertyName, value, oldValue);
			RaisePropertyChanged(propertyName);
			if (mode != InvalidateMode.None)
				OnInvalidated(this, mode);
		}

		protected void Invalidate(InvalidateMode mode)
		{
			OnInvalidated(this, mode);
		}

		void OnPropertyChanged(CoreObject target, string propertyName, object value, object oldValue)
		{
			// An index of -1 marks a property change; collection changes use a real index and the
			// name "[]".
			OnGraphChanged(new GraphChangedEventArgs(GraphChange.Changed, target, propertyName, value, oldValue, -1));
		}

		internal void OnElementAdded(IList collection, object element, int index)
		{
			OnGraphChanged(new GraphChangedEventArgs(GraphChange.Added, collection, "[]", element, null, index));
		}

		internal void OnElementRemoved(IList collection, object element, int index)
		{
			OnGraphChanged(new GraphChangedEventArgs(GraphChange.Removed, collection, "[]", null, element, index));
		}

		/// <summary>
		/// The same args object is passed to every ancestor, so handlers higher up can still see
		/// which object or collection changed.
		/// </summary>
		protected virtual void OnGraphChanged(GraphChangedEventArgs args)
		{
			if (GraphChanged != null)
				GraphChanged.Invoke(this, args);
			if (Owner != null)
				Owner.OnGraphChanged(args);
		}

		/// <summary>
		/// The base class only forwards the request; without an owner or an override, the
		/// invalidation goes nowhere.
		/// </summary>
		protected virtual void OnInvalidated(CoreObject target, InvalidateMode mode)
		{
			if (Owner != null)
				Owner.OnInvalidated(target, mode);
		}

		public event EventHandler<GraphChangedEventArgs> GraphChanged;

		protected internal void RaisePropertyChanged(string name)
		{
			OnPropertyChanged(name);
			if (PropertyChanged != null)
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
		}

		protected virtual void OnPropertyChanged(string name)
		{}
		public event PropertyChangedEventHandler PropertyChanged;


		public CoreObject Owner
		{
			get { return owner; }
			internal set
			{
				if (owner != value)
				{
					var old = owner;

					// To move an object to a new owner, its owner must first be set to null.
					if (owner != null && value != null)
						throw new InvalidOperationException("Owner already assigned");


					owner = value;
					OnOwnerChanged(old, owner);
				}
			}
		}


		protected virtual void OnOwnerChanged(CoreObject oldOwner, CoreObject newOwner)
		{
		}
	}
}
