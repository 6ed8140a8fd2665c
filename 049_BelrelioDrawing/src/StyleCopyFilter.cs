using System;

namespace Belrelio.Drawing;

/// <summary>
/// Style aspects that DrawingStyleUtilities.CopyStyle copies.
/// </summary>
[Flags]
public enum StyleCopyFilter
{
    Fill = 1,
    Stroke = 2,
    TextStyle = 4,
    Opacity = 8,
    Shadow = 16,
    All = Fill | Stroke | TextStyle | Opacity | Shadow
}
