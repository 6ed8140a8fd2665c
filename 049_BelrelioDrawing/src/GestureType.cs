/*
 * Tells a pan gesture apart from a zoom gesture.
 */
namespace Belrelio.Drawing;

public enum GestureType
{
    Pan,
    Zoom
}
