/*
 * An element holding its picture as a settable byte array.
 */
namespace Belrelio.Drawing;

public interface IPictureElement
{
    byte[] ImageStream { get; set; }
}
