/*
 * Supplies the objects whose properties the designer shows for a complex block. The block itself
 * comes first. Then, for each child element, it yields either the sources that child's own
 * design-time behaviour provides or the child itself.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents the design time behaviour of the <see cref="ComplexBlock"/>.
    /// </summary>
    [DesignTimeBehaviour(typeof(ComplexBlock))]
    public class ComplexBlockDesignTimeBehaviour : DesignTimeBehaviour<ComplexBlock>
    {
        /// <inheritdoc/>
        public override bool GetProvidesCustomPropertySources(ComplexBlock element) => true;

        /// <inheritdoc/>
        public override IEnumerable<object> GetCustomPropertySources(ComplexBlock element)
        {
            yield return element;
            foreach (var e in element.Elements)
            {
                // The behaviour is resolved from the container per child, so each child's type
                // decides whether it expands into its own sources or appears as itself.
                var beh = Container.Resolve<IDesignTimeBehaviour>(e);
                if (beh.ProvidesCustomPropertySources)
                {
                    foreach (var o in beh.GetCustomPropertySources())
                        yield return o;
                }
                else
                {
                    yield return e;
                }
            }
        }
    }
}
