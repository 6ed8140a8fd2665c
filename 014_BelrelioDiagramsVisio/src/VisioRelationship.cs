using System;
using System.Text;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Отображает степень родства между Part и другим ресурсом в XML-документе Visio.
    /// </summary>
    public class VisioRelationship : VisioElement
    {
        #region Свойства

        /// <summary>
        /// Получает r:id для Relationship.
        /// </summary>
        public string Id { get { return this.GetString("Id"); } }
        /// <summary>
        /// Получает целевой указатель относительно корня пакета.
        /// </summary>
        public string Target { get { return this.GetString("Target"); } }
        /// <summary>
        /// Получает тип родственного ресурса, к которому обращается Relationship.
        /// </summary>
        public string Type { get { return this.GetString("Type"); } }

        #endregion
    }
}
