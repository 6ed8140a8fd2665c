/*
 * Internal interface with a single parameterless Update method.
 */
namespace Belrelio.Drawing
{
    interface ISelectionProperty
    {
        void Update();
    }
}
