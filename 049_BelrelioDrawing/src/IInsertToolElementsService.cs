/*
 * Creates a toolbox group for the insertion tools.
 */
namespace Belrelio.Drawing;

public interface IInsertToolElementsService
{
    ToolboxGroup CreateGroup();
}
