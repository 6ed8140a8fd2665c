/*
 * Contract met by GalleryService and GalleryServiceOld: produce the gallery's group list.
 */
using System.Collections.Generic;
using Belrelio.Drawing.UI;

namespace Belrelio.Animations.UI
{
    public interface IGalleryService
    {
        List<GalleryGroup> GetGroups();
    }
}
