/*
 * Holds one process-wide flag, AOTMode, that any code can read or set.
 */
namespace Belrelio
{
    public static class GlobalSettings
    {
        public static bool AOTMode { get; set; }
    }
}
