/*
 * Holds per-instance property values in a dictionary and falls back to each key's default when no
 * local value is stored. Change notifications travel up a chain of owner objects. SetValue runs
 * two phases. The first compares the incoming value with the stored local value and, on a
 * difference, validates, stores and sends a PropertyChangedNotification through SendUp. The second
 * compares the resulting effective value with the previous one and, on a difference, reassigns
 * ownership and raises the property callbacks and PropertyChanged. Passing the EmptyValue sentinel
 * removes the stored entry, which is how ResetValue works.
 */
namespace Belrelio
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq.Expressions;
	using System.Runtime.CompilerServices;
	using Serialization;

	[Serializer(typeof(AutomatedSerializer))]
	public class Automated : INotifyPropertyChanged
	{
		/// <summary>
		/// Parent that SendUp forwards each notification to; SetValue assigns it for values of
		/// owned properties.
		/// </summary>
		Automated owner;

		/// <summary>
		/// LocalValue is the stored entry, or the EmptyValue sentinel when none is stored; Value is
		/// the effective value, which is the default when nothing is stored.
		/// </summary>
		private struct ValueStructure
		{
			public object LocalValue;
			public object Value;
		}

		Dictionary<AutomatedPropertyKey, object> props = new Dictionary<AutomatedPropertyKey, object>();

		public Automated()
		{
			AutomatedType.GetModelType(GetType());
		}

		internal IEnumerable<AutomatedPropertyKey> GetDefinedProperties()
		{
			return props.Keys;
		}

		public event PropertyChangedEventHandler PropertyChanged;


		/// <summary>
		/// CAUTION: Used by deserializer. Do not use directly!!!!
		/// </summary>
		public Automated Owner
		{
			get { return owner; }
			internal set
			{
				if (owner != value)
				{
					var oldOwner = owner;
					// An owner can be cleared or assigned from null, but moving directly from one
					// owner to another throws, so the old owner must be cleared first.
					if (owner != null && value != null)
						throw new InvalidOperationException("Owner already assigned");
					owner = value;
					OnOwnerChanged(oldOwner, owner);
				}
			}
		}

		protected virtual void OnOwnerChanged(Automated oldOwner, Automated newOwner)
		{

		}
		public void SetValue(AutomatedPropertyKey property, object value)
		{
			var valueStruct = GetValueInternal(property);

			// Setting the value that is already stored skips validation and the local
			// notification, but the effective-value phase below still runs.
			if (!Equals(value, valueStruct.LocalValue))
			{
				if (value == null && property.IsNotNull)
					throw new ArgumentNullException();

				// The sentinel bypasses attribute validation, so a reset cannot fail validation.
				if (!Equals(value, AutomatedPropertyKey.EmptyValue))
					foreach (var att in property.CustomAttributes)
						att.Validate(property, value);

				// The stored value may be the sealed copy rather than the instance passed in.
				var sealable = value as Sealable;
				if (sealable != null)
					value = sealable.GetSealedVersion();


				if (Equals(value, AutomatedPropertyKey.EmptyValue))
					props.Remove(property);
				else
					props[property] = value;

				RaisePropertyChanged(property, value, valueStruct.LocalValue);
			}

			// Example: the default is 5 and the stored value is 5; ResetValue changes the local
			// value from 5 to the sentinel and notifies, but the effective value stays 5, so this
			// phase raises nothing.
			var newValue = Equals(value, AutomatedPropertyKey.EmptyValue) ? ComputeDefaultValue(property) : value;

			if (!Equals(valueStruct.Value, newValue))
			{
				if (property.IsOwned)
				{
					// The old value is detached before the new one is attached; a new value
					// already owned elsewhere makes the Owner setter throw.
					if (valueStruct.Value != null)
						(valueStruct.Value as Automated).Owner = null;
					if (newValue != null)
						(newValue as Automated).Owner = this;
				}

				// Receives the previous effective value; handlers read the new one through
				// GetValue.
				RaisePropertyChanged(property, valueStruct.Value);
			}
		}

		void RaisePropertyChanged(AutomatedPropertyKey property, object newValue, object oldValue)
		{
			SendUp(new PropertyChangedNotification(this, property, newValue, oldValue));
		}

		/// <summary>
		/// The notification is delivered first to this object, then to its ReceiveNotification
		/// handlers, then recursively to each owner up the chain.
		/// </summary>
		protected internal void SendUp(AutomatedNotification notification)
		{
			notification.Receive(this);
			if (ReceiveNotification != null)
				ReceiveNotification(this, notification);
			if (owner != null)
				owner.SendUp(notification);
		}

		void RaisePropertyChanged(AutomatedPropertyKey property, object oldValue)
		{
			property.OnPropertyChanged(this, oldValue);
			RaisePropertyChanged(property.Name);

			foreach (var extension in property.CustomAttributes)
				extension.OnPropertyChanged(this, property);
		}

		ValueStructure GetValueInternal(AutomatedPropertyKey property)
		{
			var valueStruct = new ValueStructure();
			// TryGetValue writes straight into the struct field.
			if (props.TryGetValue(property, out valueStruct.LocalValue))
			{
				valueStruct.Value = valueStruct.LocalValue;
			}
			else
			{
				valueStruct.Value = ComputeDefaultValue(property);
				valueStruct.LocalValue = AutomatedPropertyKey.EmptyValue;
			}
			return valueStruct;
		}

		public object GetValue(AutomatedPropertyKey property)
		{
			return GetValueInternal(property).Value;
		}
		public event EventHandler<AutomatedNotification> ReceiveNotification;

		internal virtual object ComputeDefaultValue(AutomatedPropertyKey property)
		{
			return property.DefaultValue;
		}




		internal bool HasLocalValue(AutomatedPropertyKey property)
		{
			return props.ContainsKey(property);
		}
		public void ResetValue(AutomatedPropertyKey property)
		{
			SetValue(property, AutomatedPropertyKey.EmptyValue);
		}

		protected internal void RaisePropertyChanged(string name)
		{
			// Debug.WriteLine is compiled only into builds with DEBUG defined.
			Debug.WriteLine("{0}.{1} changed.", GetType().Name, name);
			OnPropertyChanged(name);
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		protected virtual void OnPropertyChanged(string name)
		{
		}
	}
}
