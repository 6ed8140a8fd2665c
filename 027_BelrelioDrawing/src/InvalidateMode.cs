/*
 * Bit flags, so Visuals | BoundingBox (3) asks for both; None is 0.
 */
using System;

namespace Belrelio.Drawing
{
    [Flags]
    public enum InvalidateMode
    {
        None = 0,
        Visuals = 1,
        BoundingBox = 2
    }
}
