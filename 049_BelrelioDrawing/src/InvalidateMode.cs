/*
 * Flags saying what to invalidate: visuals, bounding box, or both. Apart from None there are only
 * two bits, and every other name aliases Visuals, BoundingBox or All.
 */
using System;

namespace Belrelio.Drawing;

[Flags]
public enum InvalidateMode
{
    None = 0,
    Visuals = 0x1,
    BoundingBox = 0x2,
    All = BoundingBox | Visuals,
    Visual = Visuals,
    Bounds = BoundingBox,
    OnlySelf = Visuals,
    Content = Visuals,
    Draw = Visuals,
    ResetCache = Visuals,
    Measure = BoundingBox,
    Parent = BoundingBox,
    RequestParent = BoundingBox,
    Full = All,
    Children = All,
    VisualsAndBounds = All,
    RebuildAdorners = All
}
