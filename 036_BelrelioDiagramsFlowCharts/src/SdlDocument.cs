using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Sdl-документ
    /// </summary>
    [StoredClass("Sdl.Document")]
    public class SdlDocument : FlowChartDocument
    {
        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public SdlDocument()
            : base()
        {
        }
        #endregion
    }
}
