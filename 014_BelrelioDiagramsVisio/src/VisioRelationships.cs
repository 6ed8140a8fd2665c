using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Контейнер родственных связей Visio.
    /// </summary>
    public class VisioRelationships : VisioElement
    {
        /// <summary>
        /// Получает список связей.
        /// </summary>
        public List<VisioRelationship> Relationships { get { return this.ChildrenOfType<VisioRelationship>(); } }

        /// <summary>
        /// Возвращает относительный URI сопоставления.
        /// </summary>
        /// <param name="id">Идентификатор обращения.</param>
        /// <returns></returns>
        public string Resolve(string id)
        {
            // Ids are compared without regard to case, and the first match wins when duplicates
            // exist; a null id or a relationship with no Id attribute throws here.
            var relationship = this.Relationships.FirstOrDefault(r => r.Id.ToLower() == id.ToLower());
            // No match yields null rather than an exception, so callers must check for a missing
            // target.
            return relationship != null ? relationship.Target : null;
        }
    }
}
