// Stand-in for Silverlight's System.Windows.Interop.NavigationStateChangedEventArgs.
namespace System.Windows.Interop
{
    public class NavigationStateChangedEventArgs : EventArgs
    {
        public NavigationStateChangedEventArgs(string previousNavigationState, string newNavigationState)
        {
            PreviousNavigationState = previousNavigationState;
            NewNavigationState = newNavigationState;
        }

        public string PreviousNavigationState { get; private set; }

        public string NewNavigationState { get; private set; }
    }
}
