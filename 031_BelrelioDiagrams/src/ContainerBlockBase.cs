/*
 * Abstract base for container blocks that adds nothing to TextBlockBase.
 */
namespace Belrelio.Diagrams
{
    public abstract class ContainerBlockBase : TextBlockBase
    {
    }
}
