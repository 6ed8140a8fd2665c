/*
 * Creates a toolbox group of elements that can be inserted.
 */
namespace Belrelio.Drawing
{
    public interface IInsertToolElementsService
    {
        ToolboxGroup CreateGroup();
    }
}
