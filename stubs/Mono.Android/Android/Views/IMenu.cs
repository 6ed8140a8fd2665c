// Stand-in for Android's android.view.Menu (Mono.Android's Android.Views.IMenu): the callers only hold a menu
// (Form.MainMenu) and call none of its members.
namespace Android.Views
{
    public interface IMenu
    {
    }
}
