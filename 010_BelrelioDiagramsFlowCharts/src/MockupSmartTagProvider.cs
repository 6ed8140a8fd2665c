/*
 * A generic smart tag provider base whose Localize always returns the default text.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    public class MockupSmartTagProvider<T> : SmartTagsProvider<T>
        where T : class
    {
        /// <summary>
        /// The name doubles as the default, so Localize("Add") returns "Add".
        /// </summary>
        protected string Localize(string name)
        {
            return Localize(name, name);
        }
        protected string Localize(string name, string @default)
        {
            return @default;
        }
    }
}
