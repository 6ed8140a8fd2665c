/*
 * Exposes a counted set of elements that are read by index as untyped objects.
 */
namespace Belrelio.Animations
{
    public interface IEnsemble
    {
        int ElementCount { get; }

        object GetElement(int index);
    }
}
