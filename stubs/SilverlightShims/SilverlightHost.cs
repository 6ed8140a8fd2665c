// Stand-in for Silverlight's System.Windows.Interop.SilverlightHost: the plug-in host. Only the navigation
// state (the address fragment of the hosting page) is kept; a change of it raises NavigationStateChanged.
namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        string navigationState = "";

        public event EventHandler<NavigationStateChangedEventArgs> NavigationStateChanged;

        public string NavigationState
        {
            get { return navigationState; }
            set
            {
                if (navigationState != value)
                {
                    var previous = navigationState;
                    navigationState = value;
                    if (NavigationStateChanged != null)
                        NavigationStateChanged(this, new NavigationStateChangedEventArgs(previous, value));
                }
            }
        }
    }
}
