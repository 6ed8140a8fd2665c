/*
 * Prompts for a new name through the container's IMessageDialog, prefilled with the current name.
 */
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
    public static class DesignerUtilities
    {
        public static async Task Rename(IContainer container, INamed named)
        {
            var name = await container.Resolve<IMessageDialog>().PromtAsync("Rename", "Name", named.Name);
            // A null result leaves the name unchanged; an empty string is still applied.
            if (name != null)
            {
                named.Name = name;
            }
        }
    }
}
