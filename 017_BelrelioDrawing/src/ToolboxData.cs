/*
 * Serialized root of the toolbox: a category list created once and exposed without a setter.
 */
using Belrelio.Serialization;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    [StoredClass("ToolboxData")]
    public class ToolboxData
    {
        private List<ToolboxCategory> categories = new List<ToolboxCategory>();
        
        [StoredProperty]
        public List<ToolboxCategory> Categories { get { return categories; }}
    }
}
