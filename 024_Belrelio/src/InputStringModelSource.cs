/*
 * Binds ModelSource to InputStringModel and adds nothing of its own.
 */
namespace Belrelio
{
    public class InputStringModelSource : ModelSource<InputStringModel>
    {
    }
}
