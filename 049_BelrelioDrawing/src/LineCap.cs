/*
 * Defines the abstract line-end decoration that each cap type draws through Draw, and a shared set
 * of sealed SymbolLineCap presets. Apart from Empty, the presets repeat the same eleven symbol and
 * flag pairs at three sizes. Caps gathers all 34 presets into one read-only list the first time it
 * is read. StoredClass and Serializer tie the type to its stored name and to LineCapSerializer.
 */
using Belrelio;
using Belrelio.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Belrelio.Drawing;
[StoredClass("LineCap")]
[Serializer(typeof(LineCapSerializer))]
public abstract class LineCap : Sealable
{
    /// <summary>
    /// Preset sizes are passed straight to the SymbolLineCap constructor. They are constants, so
    /// the static preset fields can use them in any textual order.
    /// </summary>
    private const int smallSize = 9;
    private const int mediumSize = 15;
    private const int largeSize = 25;
    /// <summary>
    /// Standart cap.
    /// </summary>
    public static readonly LineCap Empty = new SymbolLineCap(LineCapSymbol.None, false, smallSize).Seal();
    /// <summary>
    /// Medium presets. The second argument is true exactly for the "White" names. Each preset is
    /// sealed before it is stored because every caller shares the same object.
    /// </summary>
    public static readonly LineCap Diamond = new SymbolLineCap(LineCapSymbol.Diamond, false, mediumSize).Seal();
    public static readonly LineCap WhiteDiamond = new SymbolLineCap(LineCapSymbol.Diamond, true, mediumSize).Seal();
    public static readonly LineCap Arrow1 = new SymbolLineCap(LineCapSymbol.Arrow1, false, mediumSize).Seal();
    public static readonly LineCap Arrow2 = new SymbolLineCap(LineCapSymbol.Arrow2, false, mediumSize).Seal();
    public static readonly LineCap Arrow3 = new SymbolLineCap(LineCapSymbol.Arrow3, false, mediumSize).Seal();
    public static readonly LineCap Arrow4 = new SymbolLineCap(LineCapSymbol.Arrow4, false, mediumSize).Seal();
    public static readonly LineCap WhiteArrow2 = new SymbolLineCap(LineCapSymbol.Arrow2, true, mediumSize).Seal();
    public static readonly LineCap WhiteArrow4 = new SymbolLineCap(LineCapSymbol.Arrow4, true, mediumSize).Seal();
    public static readonly LineCap WhiteCircle = new SymbolLineCap(LineCapSymbol.Circle, true, mediumSize).Seal();
    public static readonly LineCap Strikethrough = new SymbolLineCap(LineCapSymbol.Strikethrough, false, mediumSize).Seal();
    public static readonly LineCap Forked = new SymbolLineCap(LineCapSymbol.Fork, false, mediumSize).Seal();

    /// <summary>
    /// Small presets repeat the medium list at size 9.
    /// </summary>
    public static readonly LineCap DiamondSmall = new SymbolLineCap(LineCapSymbol.Diamond, false, smallSize).Seal();
    public static readonly LineCap WhiteDiamondSmall = new SymbolLineCap(LineCapSymbol.Diamond, true, smallSize).Seal();
    public static readonly LineCap Arrow1Small = new SymbolLineCap(LineCapSymbol.Arrow1, false, smallSize).Seal();
    public static readonly LineCap Arrow2Small = new SymbolLineCap(LineCapSymbol.Arrow2, false, smallSize).Seal();
    public static readonly LineCap Arrow3Small = new SymbolLineCap(LineCapSymbol.Arrow3, false, smallSize).Seal();
    public static readonly LineCap Arrow4Small = new SymbolLineCap(LineCapSymbol.Arrow4, false, smallSize).Seal();
    public static readonly LineCap WhiteArrow2Small = new SymbolLineCap(LineCapSymbol.Arrow2, true, smallSize).Seal();
    public static readonly LineCap WhiteArrow4Small = new SymbolLineCap(LineCapSymbol.Arrow4, true, smallSize).Seal();
    public static readonly LineCap WhiteCircleSmall = new SymbolLineCap(LineCapSymbol.Circle, true, smallSize).Seal();
    public static readonly LineCap StrikethroughSmall = new SymbolLineCap(LineCapSymbol.Strikethrough, false, smallSize).Seal();
    public static readonly LineCap ForkedSmall = new SymbolLineCap(LineCapSymbol.Fork, false, smallSize).Seal();

    /// <summary>
    /// Large presets repeat the medium list at size 25.
    /// </summary>
    public static readonly LineCap DiamondLarge = new SymbolLineCap(LineCapSymbol.Diamond, false, largeSize).Seal();
    public static readonly LineCap WhiteDiamondLarge = new SymbolLineCap(LineCapSymbol.Diamond, true, largeSize).Seal();
    public static readonly LineCap Arrow1Large = new SymbolLineCap(LineCapSymbol.Arrow1, false, largeSize).Seal();
    public static readonly LineCap Arrow2Large = new SymbolLineCap(LineCapSymbol.Arrow2, false, largeSize).Seal();
    public static readonly LineCap Arrow3Large = new SymbolLineCap(LineCapSymbol.Arrow3, false, largeSize).Seal();
    public static readonly LineCap Arrow4Large = new SymbolLineCap(LineCapSymbol.Arrow4, false, largeSize).Seal();
    public static readonly LineCap WhiteArrow2Large = new SymbolLineCap(LineCapSymbol.Arrow2, true, largeSize).Seal();
    public static readonly LineCap WhiteArrow4Large = new SymbolLineCap(LineCapSymbol.Arrow4, true, largeSize).Seal();
    public static readonly LineCap WhiteCircleLarge = new SymbolLineCap(LineCapSymbol.Circle, true, largeSize).Seal();
    public static readonly LineCap StrikethroughLarge = new SymbolLineCap(LineCapSymbol.Strikethrough, false, largeSize).Seal();
    public static readonly LineCap ForkedLarge = new SymbolLineCap(LineCapSymbol.Fork, false, largeSize).Seal();

    /// <summary>
    /// Stays null until Caps is first read.
    /// </summary>
    private static ReadOnlyCollection<LineCap> caps;
    public static ReadOnlyCollection<LineCap> Caps
    {
        get
        {
            // The list is built once, in the fixed order Empty, medium, small, large, from the
            // existing static instances, so no new caps are created.
            if (caps == null)
            {
                var ta = new List<LineCap>
                    {
                        Empty,
                        Diamond, WhiteDiamond, Arrow1, Arrow2, Arrow3, Arrow4, WhiteArrow2, WhiteArrow4, WhiteCircle, Strikethrough, Forked,
                        DiamondSmall, WhiteDiamondSmall, Arrow1Small, Arrow2Small, Arrow3Small, Arrow4Small, WhiteArrow2Small, WhiteArrow4Small, WhiteCircleSmall,
                         StrikethroughSmall, ForkedSmall,
                        DiamondLarge, WhiteDiamondLarge, Arrow1Large, Arrow2Large, Arrow3Large, Arrow4Large, WhiteArrow2Large, WhiteArrow4Large, WhiteCircleLarge,
                         StrikethroughLarge, ForkedLarge
                    };
                caps = new ReadOnlyCollection<LineCap>(ta);
            }
            return caps;
        }
    }

    /// <summary>
    /// Implementations draw the cap with location as the line end. ImageLineCap takes angle in
    /// degrees and converts it to radians itself.
    /// </summary>
    public abstract void Draw(IDrawingContext context, Vector2D location, double angle, FillPattern fill, double strokeThickness);
}
