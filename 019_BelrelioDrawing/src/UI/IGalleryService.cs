/*
 * Lists the gallery groups shown by the program's galleries.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.UI
{
    public interface IGalleryService
    {
        List<GalleryGroup> GetGroups();
    }
}
