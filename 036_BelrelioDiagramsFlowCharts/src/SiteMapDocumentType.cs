using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Тип карт сайтов
	/// </summary>
    [StoredClass("FlowCharts.SteMapDocumentType")]
    public class SiteMapDocumentType : FlowDocumentTypeBase
    {
		/// <summary>
		/// Переопределяем начальное название группы
		/// </summary>
		public override string DefaultToolboxGroupName
		{
			get
			{
				// Shapes in this document type open with this toolbox group selected.
				return "SiteMap";
			}
		}
        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public SiteMapDocumentType()
            : base()
        {
        }
        #endregion
    }
}
