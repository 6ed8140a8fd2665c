// Stand-in for Android's android.view.ViewParent (Mono.Android's Android.Views.IViewParent): called members only.
namespace Android.Views
{
    public interface IViewParent
    {
        IViewParent Parent { get; }
    }
}
