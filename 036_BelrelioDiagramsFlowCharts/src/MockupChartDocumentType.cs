using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Тип проектов, позволяющих делать схемы из mockup-ов	
    /// </summary>
    [StoredClass("FlowCharts.MockupDocumentType")]
    public class MockupChartDocumentType : DocumentType
    {
		/// <summary>
		/// Переопределяем начальное имя группы
		/// </summary>
		public override string DefaultToolboxGroupName
		{
			get
			{
				// Mockup documents open with this toolbox group selected.
				return "Mockup";
			}
		}
        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public MockupChartDocumentType()
            : base() 
        {
        }
        #endregion
    }
}
