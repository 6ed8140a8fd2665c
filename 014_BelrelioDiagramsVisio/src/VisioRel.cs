using System.Text;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Отображает секцию Rel в схеме XML документа Visio.
    /// </summary>
    public class VisioRel : VisioElement
    {
        #region Свойства

        /// <summary>
        /// Получает объект r:id, на который указывает Rel.
        /// </summary>
        public string Id { get { return this.GetString("id"); } }
        /// <summary>
        /// Получает объект целевого указателя.
        /// </summary>
        public string Target { get { return this.GetString("Target"); } }

        #endregion
    }
}
