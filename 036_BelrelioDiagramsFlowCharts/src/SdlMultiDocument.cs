using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Множественный sdl-документ
    /// </summary>
    [StoredClass("Sdl.MultiDocument")]
    public class SdlMultiDocument : FlowChartMultiDocument
    {
        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public SdlMultiDocument()
        {
        }
        #endregion
    }
}
