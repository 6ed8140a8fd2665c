/*
 * Lets the property editor show a composite block together with its parts, and stops its children
 * from being copied or deleted individually.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(CompositeBlock))]
    public class CompositeBlockDesignTimeBehaviour : DesignTimeBehaviour<CompositeBlock>
    {
        public override bool GetProvidesCustomPropertySources(CompositeBlock element) => true;

        /// <summary>
        /// Yields the block first. Then, for each part, it yields either the sources supplied by
        /// that part's own behaviour or the part itself. The sequence is lazy, so behaviours are
        /// resolved only as it is enumerated.
        /// </summary>
        public override IEnumerable<object> GetCustomPropertySources(CompositeBlock element)
        {
             yield return element;

            foreach (var part in element.Elements)
            {
                var designtimebehaviour = Container.Resolve<IDesignTimeBehaviour>(part);

                if (designtimebehaviour.ProvidesCustomPropertySources)
                    foreach (var item in designtimebehaviour.GetCustomPropertySources())
                        yield return item;
                else
                    yield return part;
            }
        }

        /// <summary>
        /// Both return false unconditionally, for every child.
        /// </summary>
        public override bool CanChildBeCopied(CompositeBlock element) => false;

        public override bool CanChildBeDeleted(CompositeBlock element) => false;
    }
}
