// Stand-in for Android's android.view.Menu and MenuItem (Mono.Android's Android.Views.IMenu, IMenuItem): the
// callers only hold a menu (Form.MainMenu) and call none of its members.
namespace Android.Views
{
    public interface IMenu
    {
    }

    public interface IMenuItem
    {
    }
}
