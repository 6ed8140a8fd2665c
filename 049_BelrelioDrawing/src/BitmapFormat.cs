/*
 * Image encodings a rendered bitmap can be written in, as passed to IImageRenderer.
 */
namespace Belrelio.Drawing;

public enum BitmapFormat
{
    Png,
    Jpeg,
    Bmp,
    Raw,
    Wmp
}
