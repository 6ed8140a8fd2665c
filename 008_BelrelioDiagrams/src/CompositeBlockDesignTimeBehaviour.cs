/*
 * Tells the designer how composite blocks expose their properties and children. The property
 * sources are the block itself, followed for each part by either the sources supplied by that
 * part's own behaviour or by the part itself. Children can be neither copied nor deleted.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(CompositeBlock))]
    public class CompositeBlockDesignTimeBehaviour : DesignTimeBehaviour<CompositeBlock>
    {
        public override bool GetProvidesCustomPropertySources(CompositeBlock element)
        {
            return true;
        }

        public override IEnumerable<object> GetCustomPropertySources(CompositeBlock element)
        {
            // The sequence is produced lazily, so each part's behaviour is resolved only as the
            // caller enumerates, and the block always comes first.
            yield return element;
            foreach (CompositeBlockPartBase part in element.Elements)
            {
                IDesignTimeBehaviour behaviour = Container.Resolve<IDesignTimeBehaviour>(part);
                if (behaviour.ProvidesCustomPropertySources)
                {
                    foreach (var customPropertySource in behaviour.GetCustomPropertySources())
                    {
                        yield return customPropertySource;
                    }
                }
                else
                {
                    yield return part;
                }
            }
        }

        public override bool CanChildBeCopied(CompositeBlock element)
        {
            return false;
        }

        public override bool CanChildBeDeleted(CompositeBlock element)
        {
            return false;
        }
    }
}
