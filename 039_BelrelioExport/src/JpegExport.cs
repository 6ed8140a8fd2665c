/*
 * JPEG exporter whose encoder is configured with a quality level that defaults to 30.
 */
using System.Windows.Media.Imaging;

namespace Belrelio.Export
{
    /// <summary>
    /// Экспорт рисунка в формат Jpeg
    /// </summary>
    public class JpegExport : ImageExportBase
    {
        private const int DefaultQualityLevel = 30;

        private int qualityLevel = DefaultQualityLevel;

        public int QualityLevel
        {
            get
            {
                return qualityLevel;
            }
            set
            {
                qualityLevel = value;
            }
        }

        public override BitmapEncoder GetBitmapEncoder()
        {
            var result = new JpegBitmapEncoder();

            // JpegBitmapEncoder accepts 1 to 100 and throws for other values when set.
            result.QualityLevel = QualityLevel;

            return result;
        }
    }
}
