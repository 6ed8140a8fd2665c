/*
 * PNG exporter using WPF's encoder with interlacing on, so the image can be shown progressively
 * while loading.
 */
using System.Windows.Media.Imaging;

namespace Belrelio.Export
{
    /// <summary>
    /// Экспорт рсисунка в формат Png
    /// </summary>
    public class PngExport : ImageExportBase
    {
        public override BitmapEncoder GetBitmapEncoder()
        {
            PngBitmapEncoder result = new PngBitmapEncoder();
            result.Interlace = PngInterlaceOption.On;

            return result;
        }
    }
}
