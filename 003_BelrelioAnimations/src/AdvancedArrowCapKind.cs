/*
 * Enumerates seven arrow cap kinds with fixed values 0 to 6.
 */
namespace Belrelio.Animations
{
    public enum AdvancedArrowCapKind
    {
        Common = 0,
        Common2 = 1,
        Plain = 2,
        Dart = 3,
        Expansion = 4,
        Constriction = 5,
        Jag = 6,
    }
}
