/*
 * Lists three change kinds, Changed, Added and Removed, with fixed values 0 to 2.
 */
namespace Belrelio
{
    public enum GraphChange
    {
        Changed = 0,
        Added = 1,
        Removed = 2,
    }
}
