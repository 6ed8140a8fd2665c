/*
 * Presents one property of a group of selected objects as a single bindable value.
 * SelectionPropertyService holds the selection and one property object per owner type and property
 * name. Select or Update rebuilds each property's list of matching objects and recomputes its
 * merged value. A write fans out to every matching object inside a ChangeTracker transaction, and
 * the value seen by callers is refreshed only when those objects report a change to a watched
 * property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;


namespace Belrelio.Drawing
{
    public abstract class SelectionProperty<TPropertyType> : Observable
    {
        private TPropertyType value;
        private bool isEnabled;
        private bool isDefined;
        /// <summary>
        /// True only while UpdateValue runs, which is the only time the Value setter stores into
        /// the field.
        /// </summary>
        protected bool internalUpdate = false;

        public TPropertyType Value
        {
            get { return value; }
            set
            {
                if (internalUpdate)
                {
                    // Internal path: stores the merged value and raises Value and ExtendedValue
                    // only if the value actually changed.
                    if (!object.Equals(this.value, value))
                    {
                        this.value = value;
                        RaisePropertyChanged("Value");
                        RaisePropertyChanged("ExtendedValue");
                    }
                }
                else
                {
                    if (!object.Equals(this.value, value))
                    {
                        // External path: the field is not written here; the value is pushed to the
                        // selected objects, and the stored value changes only when their change
                        // notifications reach UpdateValue.
                        SetObjectsProperty(value);
                    }
                }
            }
        }

        public object ExtendedValue
        {
            get
            {
                // Yields null when the selected objects disagree, so a bound view can show an
                // empty state instead of a default value.
                if (IsDefined)
                {
                    return Value;
                }

                return null;
            }
            set
            {
                // Skips the equality check and writes straight to the objects; the value must be
                // castable to TPropertyType.
                SetObjectsProperty((TPropertyType)value);
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            protected set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                }
            }
        }

        public bool IsDefined
        {
            get { return isDefined; }
            protected set
            {
                if (isDefined != value)
                {
                    isDefined = value;
                    RaisePropertyChanged("IsDefined");
                    // ExtendedValue depends on IsDefined, so it is announced again here.
                    RaisePropertyChanged("ExtendedValue");
                }
            }
        }

        protected abstract void SetObjectsProperty(TPropertyType value);

        private void SwitchValue()
        {
            if (typeof(TPropertyType) != typeof(Boolean))
            {
                throw new Exception();
            }

            ((this as SelectionProperty<Boolean>).Value) = !((this as SelectionProperty<Boolean>).Value);
        }
    }

    /// <summary>
    /// The concrete property for one owner type, which reads and writes through the getter and
    /// setter delegates and listens to each matching object.
    /// </summary>
    internal sealed class SelectionPropertyImp<TPropertyType, TOwnerType> : SelectionProperty<TPropertyType>, ISelectionProperty
    {
        private Func<TOwnerType, TPropertyType> GetProperty;
        private Action<TOwnerType, TPropertyType> SetProperty;
        private List<TOwnerType> objects = new List<TOwnerType>();
        /// <summary>
        /// The names of owner properties whose change notifications cause the merged value to be
        /// read again.
        /// </summary>
        private string[] ChangeOn;
        /// <summary>
        /// Set while values are being written to the objects, so a selection Update during that
        /// time does not rebuild the list being looped over.
        /// </summary>
        private bool isInSetter = false;

        internal SelectionPropertyImp(SelectionPropertyService service, Func<TOwnerType, TPropertyType> getProperty, Action<TOwnerType, TPropertyType> setProperty, string[] changeOn)
        {
            Service = service;
            GetProperty = getProperty;
            SetProperty = setProperty;
            ChangeOn = changeOn;
        }

        public SelectionPropertyService Service { get; private set; }

        void ISelectionProperty.Update()
        {
            if (!isInSetter)
            {
                // Handlers on the previous objects are removed before the list is cleared, so no
                // object stays subscribed after it leaves the selection.
                foreach (var obj in objects)
                {
                    (obj as INotifyPropertyChanged).PropertyChanged -= pc_PropertyChanged;
                }

                objects.Clear();

                foreach (var obj in Service.selectedObjects)
                {
                    // Keeps only selected objects of the owner type or a derived type; each one
                    // kept must implement INotifyPropertyChanged, because its handler is added
                    // without a null check.
                    if (typeof(TOwnerType).GetTypeInfo().IsAssignableFrom(obj.GetType().GetTypeInfo()))
                    {
                        (obj as INotifyPropertyChanged).PropertyChanged += pc_PropertyChanged;
                        objects.Add((TOwnerType)obj);
                    }
                }

                IsEnabled = objects.Count > 0;

                UpdateValue();
            }
        }

        private void UpdateValue()
        {
            try
            {
                internalUpdate = true;

                if (IsEnabled)
                {
                    // The first object's value is the reference. With values 2, 2, 3 the loop
                    // stops at the third, leaving IsDefined false and Value at its default; with
                    // 2, 2, 2 it reports 2 as defined.
                    TPropertyType firstValue = GetProperty(objects[0]);

                    bool defined = true;

                    for (int i = 1; i < objects.Count; i++)
                    {
                        TPropertyType value = GetProperty(objects[i]);

                        if (!object.Equals(firstValue, value))
                        {
                            defined = false;
                            break;
                        }
                    }

                    if (defined)
                    {
                        IsDefined = true;
                        Value = firstValue;
                    }
                    else
                    {
                        IsDefined = false;
                        Value = default(TPropertyType);
                    }
                }
                else
                {
                    IsDefined = false;
                    Value = default(TPropertyType);
                }
            }
            finally
            {
                // Reset in finally, so an exception from a getter cannot leave later external
                // writes being treated as internal ones.
                internalUpdate = false;
            }
        }

        protected override void SetObjectsProperty(TPropertyType value)
        {
            if (IsEnabled)
            {
                isInSetter = true;

                // The tracker is optional; without one the writes are made with no transaction.
                if (Service.ChangeTracker != null)
                {
                    Service.ChangeTracker.BeginTransaction();
                }

                try
                {
                    foreach (var obj in objects)
                    {
                        SetProperty(obj, value);
                    }

                    if (Service.ChangeTracker != null)
                    {
                        Service.ChangeTracker.CommitTransaction();
                    }
                }
                catch (ArgumentException)
                {
                    if (Service.ChangeTracker != null)
                    {
                        Service.ChangeTracker.RollbackTransaction();
                    }
                }
                finally
                {
                    // Value is raised even after a rollback, so bindings read back what the
                    // objects actually hold.
                    RaisePropertyChanged("Value");
                    isInSetter = false;
                }
            }
        }

        void pc_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A match on any watched name reads the values again; other property changes are
            // ignored.
            foreach (string propName in ChangeOn)
            {
                if (propName == e.PropertyName)
                {
                    UpdateValue();
                    break;
                }
            }
        }
    }

    public class SelectionPropertyService
    {
        /// <summary>
        /// A copy of the objects passed to Select, read directly by every property in Update.
        /// </summary>
        internal List<object> selectedObjects = new List<object>();
        /// <summary>
        /// One property per owner type and property name.
        /// </summary>
        Dictionary<Tuple<Type, string>, ISelectionProperty> properties = new Dictionary<Tuple<Type, string>, ISelectionProperty>();

        public SelectionPropertyService()
        {
        }

        public ChangeTracker ChangeTracker { get; set; }

        public void Select(IEnumerable<object> objects)
        {
            // The incoming sequence is copied into a new list, so later changes to the caller's
            // collection have no effect until Select is called again.
            selectedObjects = new List<object>(objects);
            UpdateProperties();
        }

        public void Update()
        {
            UpdateProperties();
        }

        private void UpdateProperties()
        {
            foreach (var propertyPair in properties.Values)
            {
                propertyPair.Update();
            }
        }

        public SelectionProperty<TPropertyType> GetProperty<TPropertyType, TOwnerType>(Expression<Func<TOwnerType, TPropertyType>> propertySelector)
        {
            // The name taken from the selector is both part of the key and the only change name
            // watched, so a property refreshes only when that same property is reported as
            // changed.
            string propertyName = LambdaHelper.GetPropertyName(propertySelector);

            return properties.GetOrCreate(new Tuple<Type, string>(typeof(TOwnerType), propertyName), (key) =>
            {
                SelectionPropertyImp<TPropertyType, TOwnerType> item = new SelectionPropertyImp<TPropertyType, TOwnerType>
                    (this, LambdaHelper.CreateGetter(propertySelector), LambdaHelper.CreateSetter(propertySelector), new string[] { propertyName });

                ((ISelectionProperty)item).Update();
                return item;
            }) as SelectionProperty<TPropertyType>;
        }

        public SelectionProperty<TPropertyType> GetCalculatedProperty<TPropertyType, TOwnerType>(string propertyName, Func<TOwnerType, TPropertyType> getProperty, Action<TOwnerType, TPropertyType> setProperty, params string[] changeOn)
        {
            // For derived values: the name is only a key, and changeOn lists the owner properties
            // whose changes should cause a new read.
            return properties.GetOrCreate(new Tuple<Type, string>(typeof(TOwnerType), propertyName), (key) =>
            {
                SelectionPropertyImp<TPropertyType, TOwnerType> item = new SelectionPropertyImp<TPropertyType, TOwnerType>
                    (this, getProperty, setProperty, changeOn);

                ((ISelectionProperty)item).Update();
                return item;
            }) as SelectionProperty<TPropertyType>;
        }
    }
}
