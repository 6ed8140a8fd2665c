using System.ComponentModel;

namespace Belrelio
{
    public abstract class Observable : INotifyPropertyChanged
    {
        protected void RaisePropertyChanged(string name)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Override to react to every change notification, and call base so listeners are still
        /// notified.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
