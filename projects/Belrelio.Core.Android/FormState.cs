namespace Belrelio.Core
{
    /// <summary>
    /// Where a form is in its activity's lifecycle; Form moves it as the activity calls in.
    /// </summary>
    public enum FormState
    {
        None,
        OnCreated,
        OnStarted,
        OnStoped,
        OnDestroied
    }
}
