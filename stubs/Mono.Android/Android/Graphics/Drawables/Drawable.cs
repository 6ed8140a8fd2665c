// Stand-in for Android's android.graphics.drawable.Drawable and BitmapDrawable (Mono.Android's
// Android.Graphics.Drawables.Drawable, BitmapDrawable): called members only.
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// Something that can be drawn, such as a view's or popup's background.
    /// </summary>
    public abstract class Drawable : Java.Lang.Object
    {
    }

    /// <summary>
    /// A bitmap drawable; one made without a bitmap draws nothing (a popup's see-through background).
    /// </summary>
    public class BitmapDrawable : Drawable
    {
    }
}
