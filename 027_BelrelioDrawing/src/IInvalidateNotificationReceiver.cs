/*
 * Single-method callback that receives an InvalidateNotification through OnInvalidate.
 */
namespace Belrelio.Drawing
{
    public interface IInvalidateNotificationReceiver
    {
        void OnInvalidate(InvalidateNotification notfication);
    }
}
