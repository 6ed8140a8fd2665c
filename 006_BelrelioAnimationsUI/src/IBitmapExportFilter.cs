/*
 * Implementers expose one read-only ExportBitmapSizeParameters property and nothing else.
 */
namespace Belrelio.Animations.UI
{
    public interface IBitmapExportFilter
    {
        ExportBitmapSizeParameters BitmapSizeParameters { get; }
    }
}
