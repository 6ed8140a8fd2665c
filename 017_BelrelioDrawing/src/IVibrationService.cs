/*
 * Single call that triggers device vibration.
 */
namespace Belrelio.Drawing
{
    public interface IVibrationService
    {
        void Vibrate();
    }
}
