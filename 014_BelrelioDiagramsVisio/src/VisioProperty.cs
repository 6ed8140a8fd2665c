/*
 * Holds an element's name/value attribute pairs. VisioProperties is a list that looks values up by
 * name ignoring case: Get returns the first match or null, and GetAll returns every match in list
 * order, the order VisioElement's lookups rely on.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Belrelio.Diagrams.Visio {
    [DebuggerDisplay("{Name} = {Value}")]
    public class VisioProperty {
        public string Name { get; set; }
        public string Value { get; set; }

        public VisioProperty() { }

        public VisioProperty(string name, string value){
            Name = name;
            Value = value;
        }
    }

    public class VisioProperties : List<VisioProperty> {
        public string Get(string name){
            var prop = this.FirstOrDefault(p => p.Name.ToLower() == name.ToLower());
            if (prop != null)
                return prop.Value;
            return null;
        }

        public List<string> GetAll(string name){
            return this.Where(p => p.Name.ToLower() == name.ToLower()).Select(p => p.Value).ToList();
        }
    }
}
