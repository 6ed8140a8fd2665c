/*
 * Settable raw image bytes of a picture element.
 */
namespace Belrelio.Drawing
{
    public interface IPictureElement
    {
        byte[] ImageStream { get; set; }
    }
}
