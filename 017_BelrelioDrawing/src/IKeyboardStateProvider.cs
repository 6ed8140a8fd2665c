/*
 * Reports whether a given key is currently held down.
 */
namespace Belrelio.Drawing
{
    public interface IKeyboardStateProvider
    {
        bool IsPressed(Key key);
    }
}
