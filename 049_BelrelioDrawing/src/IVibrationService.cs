/*
 * Triggers a device vibration when asked.
 */
namespace Belrelio.Drawing;

public interface IVibrationService
{
    void Vibrate();
}
