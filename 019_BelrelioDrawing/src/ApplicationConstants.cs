using System.Collections.Generic;

namespace Belrelio
{
    /// <summary>
    /// The program's named constants, filled by the program before it registers them as
    /// IApplicationConstants; a name never set reads as null.
    /// </summary>
    public class ApplicationConstants : IApplicationConstants
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string name]
        {
            get
            {
                object value;
                return values.TryGetValue(name, out value) ? value : null;
            }
            set { values[name] = value; }
        }
    }
}
