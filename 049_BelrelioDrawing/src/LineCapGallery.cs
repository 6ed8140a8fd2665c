/*
 * Builds a fixed catalogue of sealed SymbolLineCap presets the first time Caps is read, and keeps
 * it in a static field for all later reads. The list begins with one None cap at size 15. AddCaps
 * then adds the same ordered run of 142 variants for size 15, then size 9, then size 25, so the
 * position of each preset in the list follows directly from this call order. Each cap is sealed
 * before it is added.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrelio.Drawing;

public static class LineCapGallery  {
    
    /// <summary>
    /// This field stays null until the first read of Caps and holds the finished collection after
    /// that.
    /// </summary>
    private static ReadOnlyCollection<LineCap> caps;

    public static ReadOnlyCollection<LineCap> Caps {
        get {
            // Only the first read builds the list; every later read returns the same collection
            // instance.
            if (caps == null) {
                List<LineCap> internalList = new List<LineCap> {
                    new SymbolLineCap(LineCapSymbol.None, false, 15).Seal()
                };
                // Each AddCaps call adds 142 caps, so index 0 is None, size 15 fills indexes 1 to
                // 142, size 9 fills 143 to 284, and size 25 fills 285 to 426, for 427 entries in
                // all. Reordering these calls shifts every index.
                AddCaps(internalList, 15);
                AddCaps(internalList, 9);
                AddCaps(internalList, 25);
                // Callers receive only the read-only wrapper, and the list inside it is referenced
                // nowhere else, so the catalogue cannot change after it is built.
                caps = new ReadOnlyCollection<LineCap>(internalList);
            }
                  
            return caps;
        }
    }

    /// <summary>
    /// Every call adds the same sequence of entries in the same order, and the only difference
    /// between calls is the size passed to every cap.
    /// </summary>
    private static void AddCaps(List<LineCap> internalList, double size) {
        
        // This group holds 17 single-symbol caps with the default ratio. The second argument,
        // named contrast in AddComboCaps, is tried both false and true for several symbols.
        internalList.Add(new SymbolLineCap(LineCapSymbol.Diamond, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Diamond, true, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow1, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow2, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow3, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow4, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow5, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow2, true, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow4, true, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow5, true, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.DoubleArrow, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Circle, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Circle, true, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Triangle, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Triangle, true, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Square, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Square, true, size).Seal());
        // These 11 caps repeat a subset of the arrow, double-arrow and diamond variants with Ratio
        // 1.5.
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow1, false, size) { Ratio = 1.5 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow2, false, size) { Ratio = 1.5 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow3, false, size) { Ratio = 1.5 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow4, false, size) { Ratio = 1.5 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow5, false, size) { Ratio = 1.5 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow2, true, size) { Ratio = 1.5 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow4, true, size) { Ratio = 1.5 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow5, true, size) { Ratio = 1.5 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.DoubleArrow, false, size) { Ratio = 1.5 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Diamond, false, size) { Ratio = 1.5 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Diamond, true, size) { Ratio = 1.5 }.Seal());
        
        // The same 11 symbol and flag pairs appear again with Ratio 2, in the same order as the
        // Ratio 1.5 group.
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow1, false, size) { Ratio = 2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow2, false, size) { Ratio = 2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow3, false, size) { Ratio = 2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow4, false, size) { Ratio = 2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow5, false, size) { Ratio = 2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow2, true, size) { Ratio = 2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow4, true, size) { Ratio = 2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow5, true, size) { Ratio = 2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.DoubleArrow, false, size) { Ratio = 2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Diamond, false, size) { Ratio = 2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Diamond, true, size) { Ratio = 2 }.Seal());
        
        // Seven mark symbols each appear once, with no secondary symbol and the flag false.
        internalList.Add(new SymbolLineCap(LineCapSymbol.Strikethrough, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.DoubleStrikethrough, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Fork, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Dash, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.DoubleDash, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.TripleDash, false, size).Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Cross, false, size).Seal());
        
        // Both of these caps use Arrow2 as the primary symbol and as the secondary symbol, once
        // with the flag false and once with it true.
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow2, false, size) { SecondarySymbol = LineCapSymbol.Arrow2 }.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Arrow2, true, size) { SecondarySymbol = LineCapSymbol.Arrow2 }.Seal());
        
        // The four calls with inverted set to true add 12 caps each, and the seven calls after
        // them add 6 each, for 90 caps in this block.
        AddComboCaps(internalList, size, LineCapSymbol.Circle, false, true);
        AddComboCaps(internalList, size, LineCapSymbol.Circle, true, true);
        AddComboCaps(internalList, size, LineCapSymbol.Diamond, false, true);
        AddComboCaps(internalList, size, LineCapSymbol.Diamond, true, true);
        AddComboCaps(internalList, size, LineCapSymbol.Arrow1, false);
        AddComboCaps(internalList, size, LineCapSymbol.Arrow2, false);
        AddComboCaps(internalList, size, LineCapSymbol.Arrow3, false);
        AddComboCaps(internalList, size, LineCapSymbol.Arrow4, false);
        AddComboCaps(internalList, size, LineCapSymbol.Arrow2, true);
        AddComboCaps(internalList, size, LineCapSymbol.Arrow4, true);
        // Here true is the contrast argument; inverted keeps its default of false.
        AddComboCaps(internalList, size, LineCapSymbol.Fork, true);
        
        // The run ends with four fixed pairs, Fork with Circle and Circle with Diamond, each with
        // the flag false and true.
        internalList.Add(new SymbolLineCap(LineCapSymbol.Fork, false, size) { SecondarySymbol = LineCapSymbol.Circle}.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Fork, true, size) { SecondarySymbol = LineCapSymbol.Circle}.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Circle, false, size) { SecondarySymbol = LineCapSymbol.Diamond}.Seal());
        internalList.Add(new SymbolLineCap(LineCapSymbol.Circle, true, size) { SecondarySymbol = LineCapSymbol.Diamond}.Seal());
    }

    /// <summary>
    /// Adds six caps that pair the symbol, as the primary, with each of Dash, DoubleDash,
    /// TripleDash, Strikethrough, DoubleStrikethrough and Cross as the secondary, all with the same
    /// contrast value and size.
    /// </summary>
    private static void AddComboCaps(List<LineCap> internalList, double size, LineCapSymbol symbol, bool contrast, bool inverted = false) {
        internalList.Add(new SymbolLineCap(symbol, contrast, size) { SecondarySymbol = LineCapSymbol.Dash}.Seal());
        internalList.Add(new SymbolLineCap(symbol, contrast, size) { SecondarySymbol = LineCapSymbol.DoubleDash}.Seal());
        internalList.Add(new SymbolLineCap(symbol, contrast, size) { SecondarySymbol = LineCapSymbol.TripleDash}.Seal());
        internalList.Add(new SymbolLineCap(symbol, contrast, size) { SecondarySymbol = LineCapSymbol.Strikethrough}.Seal());
        internalList.Add(new SymbolLineCap(symbol, contrast, size) { SecondarySymbol = LineCapSymbol.DoubleStrikethrough}.Seal());
        internalList.Add(new SymbolLineCap(symbol, contrast, size) { SecondarySymbol = LineCapSymbol.Cross}.Seal());
        
        // When inverted is true, the same six marks are added again with the roles swapped, so
        // Circle with inverted set yields 12 caps instead of 6.
        if (inverted) {
            internalList.Add(new SymbolLineCap(LineCapSymbol.Dash, contrast, size) { SecondarySymbol = symbol}.Seal());
            internalList.Add(new SymbolLineCap(LineCapSymbol.DoubleDash, contrast, size)  { SecondarySymbol = symbol}.Seal());
            internalList.Add(new SymbolLineCap(LineCapSymbol.TripleDash, contrast, size)  { SecondarySymbol = symbol}.Seal());
            internalList.Add(new SymbolLineCap(LineCapSymbol.Strikethrough, contrast, size)  { SecondarySymbol = symbol}.Seal());
            internalList.Add(new SymbolLineCap(LineCapSymbol.DoubleStrikethrough, contrast, size)  { SecondarySymbol = symbol}.Seal());
            internalList.Add(new SymbolLineCap(LineCapSymbol.Cross, contrast, size) { SecondarySymbol = symbol}.Seal());
        }
    }
}
