/*
 * Supplies design-time property sources for a ComplexBlock. The block itself comes first, then
 * each child in Elements. A child is replaced by the sources of its own resolved behaviour when
 * that behaviour provides custom sources, otherwise it is yielded itself.
 */
using Belrelio.Drawing;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(ComplexBlock))]
    public class ComplexBlockDesignTimeBehaviour : DesignTimeBehaviour<ComplexBlock>
    {
        public override bool GetProvidesCustomPropertySources(ComplexBlock element)
        {
            return true;
        }

        public override IEnumerable<object> GetCustomPropertySources(ComplexBlock element)
        {
            yield return element;

            foreach (var item in element.Elements)
            {
                // Resolved per child, so nested elements that provide their own sources are
                // expanded in place rather than listed.
                var behaviour = Container.Resolve<IDesignTimeBehaviour>(item);
                if (behaviour.ProvidesCustomPropertySources)
                    foreach (var item2 in behaviour.GetCustomPropertySources())
                        yield return item2;
                else
                    yield return item;
            }
        }
    }
}
