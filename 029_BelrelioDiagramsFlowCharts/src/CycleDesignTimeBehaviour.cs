using System.Collections.Generic;
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Desigtime behaviour for Cycle.
    /// </summary>
    [Drawing.DesignTimeBehaviour(typeof(Cycle))]
    public class CycleDesignTimeBehaviour : Drawing.DesignTimeBehaviour<Cycle>
    {
        /// <summary>
        /// Gets the provides custom property sources.
        /// </summary>
        public override bool GetProvidesCustomPropertySources(Cycle element)
        {
            return true;
        }

        /// <summary>
        /// Gets the property sources.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<object> GetCustomPropertySources(Cycle element)
        {
            // The cycle itself comes first, then its parts.
            yield return element;

            foreach (CyclePartBase el in element.Elements)
            {
                // Each part's own behaviour decides whether it supplies its own property sources.
                var op = Container.Resolve<Drawing.IDesignTimeBehaviour>(el);
                if (op.ProvidesCustomPropertySources)
                {
                    foreach (var propertyOwner in op.GetCustomPropertySources())
                    {
                        yield return propertyOwner;
                    }
                    // A part that supplies sources is replaced by them and is not yielded itself.
                    continue;
                }
                yield return el;
            }
        }

        /// <summary>
        /// Gets the can child be copied.
        /// </summary>
        public override bool CanChildBeCopied(Cycle element)
        {
            // Parts belong to the cycle and are never copied on their own.
            return false;
        }
    }
}
