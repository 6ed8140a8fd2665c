/*
 * Base for objects that report property changes through INotifyPropertyChanged; every notification
 * goes through the virtual OnPropertyChanged, so derived classes can intercept each one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Belrelio
{
    public abstract class Observable : INotifyPropertyChanged
    {
        protected void RaisePropertyChanged(string name)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(name));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }

        /// <summary>
        /// Stores a changed value in its field and raises PropertyChanged; an equal value changes nothing.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // The return value tells the caller whether a change happened; when propertyName is
            // omitted, CallerMemberName fills it with the calling property's name.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
