/*
 * Shows one property of the current selection as a single bindable value. SelectionPropertyImp
 * keeps the selected objects of type TOwnerType and listens to their change notifications. It
 * reads the property through a getter delegate to compute Value and IsDefined. Outside writes go
 * through SetObjectsProperty, which applies the setter to each object inside a change-tracker
 * transaction. The internalUpdate flag separates these two paths. Update must run after the
 * service's selection changes to rebind the objects.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Vlastnost pro selekci
    /// </summary>
    /// <typeparam name="TPropertyType">Typ vlastnosti</typeparam>
    public abstract class SelectionProperty<TPropertyType> : Observable
    {
        #region Data
        TPropertyType value;
        bool isEnabled;
        bool isDefined;
        /// <summary>
        /// True only while UpdateValue runs. It makes the Value setter store the value locally
        /// instead of writing it to the selected objects.
        /// </summary>
        protected bool internalUpdate;

        DelegateCommand<TPropertyType> setCommand;
        DelegateCommand switchCommand;
        #endregion

        #region Methods to override
        /// <summary>
        /// Implementuje nastaveni hodnoty na prvky selekce
        /// </summary>
        /// <param name="value">Hodnota</param>
        protected abstract void SetObjectsProperty(TPropertyType value);
        #endregion

        #region Properties and events.
        /// <summary>
        /// Hodnota vlastnosti
        /// </summary>
        public TPropertyType Value 
        {
            get { return value; }
            set 
            {
                // During an internal refresh the value is stored and notified only when it differs
                // by Object.Equals. Otherwise the set goes to SetObjectsProperty and the stored
                // value is left as it is.
                if (internalUpdate)
                {
                    if (!Object.Equals(this.value, value))
                    {
                        this.value = value;
                        RaisePropertyChanged("Value");
                        RaisePropertyChanged("ExtendedValue");
                    }
                }
                else
                    SetObjectsProperty(value); 
            }
        }

        /// <summary>
        /// Hodnota vlastnosti, ktera je null v pripade, ze neni IsDefined
        /// </summary>
        public object ExtendedValue
        {
            get
            {
                // Null when the selected objects disagree or none are selected, so a caller can
                // tell that case from a real default value.
                if (IsDefined)
                    return Value;
                return null;
            }
            set
            {
                // The cast throws for a value of another type. A null passed for a value-type
                // TPropertyType throws NullReferenceException.
                Value = (TPropertyType)value;
            }
        }

        /// <summary>
        /// Urci, zda je vlastnost pro aktualni selekci povolena
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            protected set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                    // The CanExecute of both commands reads IsEnabled, so both are told to update
                    // whenever it flips.
                    SetCommand.Update();
                    SwitchCommand.Update();
                }
            }
        }

        /// <summary>
        /// Urci, zda vlastnosti maji stejnou hodnotu a ta je v Value dostupna.
        /// </summary>
        public bool IsDefined
        {
            get { return isDefined; }
            protected set
            {
                if (isDefined != value)
                {
                    isDefined = value;
                    RaisePropertyChanged("IsDefined");
                    RaisePropertyChanged("ExtendedValue");
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Prikaz pro set
        /// </summary>
        public DelegateCommand<TPropertyType> SetCommand
        {
            get
            {
                // Created on first access. Executing it sets Value from outside, so the value is
                // written to the selected objects.
                if (setCommand == null)
                {
                    setCommand = new DelegateCommand<TPropertyType>(
                          (value) => { Value = value; },
                          (value) => { return IsEnabled; }
                        );
                }
                return setCommand;
            }
        }

        /// <summary>
        /// Prikaz pro switch
        /// </summary>
        public DelegateCommand SwitchCommand
        {
            get
            {
                if (switchCommand == null)
                {
                    switchCommand = new DelegateCommand(
                          () => { SwitchValue(); },
                          () => { return IsEnabled && typeof(TPropertyType) == typeof(bool); }
                        );
                }
                return switchCommand;
            }
        }
        #endregion

        #region Helper methods
        void SwitchValue()
        {
            if (typeof(TPropertyType) != typeof(bool))
                throw new Exception();
            SelectionProperty<bool> selfCast = this as SelectionProperty<bool>;
            selfCast.Value = !selfCast.Value;
        }
        #endregion
    }

    /// <summary>
    /// Binds to selected objects assignable to TOwnerType, reads with GetProperty, writes with
    /// SetProperty and refreshes when one of the ChangeOn names is raised.
    /// </summary>
    sealed class SelectionPropertyImp<TPropertyType, TOwnerType> : SelectionProperty<TPropertyType>, ISelectionProperty
    {
        #region Fields
        Func<TOwnerType, TPropertyType> GetProperty;
        Action<TOwnerType, TPropertyType> SetProperty;
        /// <summary>
        /// Names of the properties that trigger a refresh. They are compared with ordinal string
        /// equality, and other notifications are ignored.
        /// </summary>
        string[] ChangeOn;
        #endregion

        List<TOwnerType> objects = new List<TOwnerType>();

        internal SelectionPropertyImp(SelectionPropertyService service, Func<TOwnerType, TPropertyType> getProperty, Action<TOwnerType, TPropertyType> setProperty, string[] changeOn)
        {
            Service = service;
            GetProperty = getProperty;
            SetProperty = setProperty;
            ChangeOn = changeOn;
        }

        #region Properties
        /// <summary>
        /// SelectionPropertyService, kteremu vlastnost patri
        /// </summary>
        public SelectionPropertyService Service
        {
            get;
            private set;
        }
        #endregion

        #region ISelectionProperty Members

        /// <summary>
        /// Unsubscribes from the old objects before clearing them. It then binds each selected
        /// object whose runtime type is assignable to TOwnerType and skips the rest. IsEnabled is
        /// set before UpdateValue because UpdateValue reads it.
        /// </summary>
        void ISelectionProperty.Update()
        {
            foreach (var obj in objects)
            {
                System.ComponentModel.INotifyPropertyChanged npc = obj as System.ComponentModel.INotifyPropertyChanged;
                npc.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(pc_PropertyChanged);
            }
            objects.Clear();

            foreach (var obj in Service.selectedObjects)
            {
                if (typeof(TOwnerType).IsAssignableFrom(obj.GetType()))
                {
                    System.ComponentModel.INotifyPropertyChanged npc = obj as System.ComponentModel.INotifyPropertyChanged;
                    npc.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(pc_PropertyChanged);
                    objects.Add((TOwnerType)obj);
                }
            }
            IsEnabled = objects.Count > 0;
            UpdateValue();
        }
        #endregion

        void UpdateValue()
        {
            try
            {
                // The flag is set inside the try, so the finally resets it even when a getter
                // throws, and later outside sets go to the objects again.
                internalUpdate = true;
                if(IsEnabled)
                {
                    // Example: values 3, 3, 3 give IsDefined true and Value 3. Values 3, 5 stop
                    // the loop at the second object and give IsDefined false and Value default.
                    TPropertyType value = GetProperty(objects[0]);
                    bool result = true;
                    for (int i = 1; i < objects.Count; i++)
                    {
                        TPropertyType value2 = GetProperty(objects[i]);
                        if (!Object.Equals(value, value2))
                        {
                            result = false;
                            break;
                        }
                    }
                    if (result)
                    {
                        IsDefined = true;
                        Value = value;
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
                internalUpdate = false;
            }
        }

        protected override void SetObjectsProperty(TPropertyType value)
        {
            // A disabled property, with no matching objects selected, ignores the write.
            if(IsEnabled)
            {
                // One transaction wraps all the setters, so the change to every object is
                // committed together. With no ChangeTracker the setters simply run.
                if (Service.ChangeTracker != null)
                    Service.ChangeTracker.BeginTransaction();
                try
                {
                    foreach (var obj in objects)
                    {
                        SetProperty(obj, value);
                    }
                    if (Service.ChangeTracker != null)
                        Service.ChangeTracker.CommitTransaction();
                }
                catch (ArgumentException)
                {
                    // An ArgumentException from any setter rolls back the transaction and raises
                    // Value again, so bindings read back the stored value. Other exceptions
                    // propagate with neither commit nor rollback.
                    if (Service.ChangeTracker != null)
                        Service.ChangeTracker.RollbackTransaction();
                    RaisePropertyChanged("Value");
                }
            }
        }

        private void pc_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            foreach (var changeOn in ChangeOn)
            {
                // The first matching name triggers one UpdateValue and stops the scan, so
                // duplicate names cause no extra refresh.
                if (changeOn == e.PropertyName)
                {
                    UpdateValue();
                    return;
                }
            }
        }
    }
}
