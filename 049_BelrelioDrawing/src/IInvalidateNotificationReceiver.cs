/*
 * Receives invalidate notifications passed to it through OnInvalidate.
 */
namespace Belrelio.Drawing;

public interface IInvalidateNotificationReceiver
{
    void OnInvalidate(InvalidateNotification notfication);
}
