/*
 * Lets a group expose as property sources both itself and its children. A child whose own
 * design-time behaviour provides custom sources is replaced by those sources, so nested groups are
 * flattened recursively.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    [DesignTimeBehaviour(typeof(Group))]
    public class GroupDesignTimeBehaviour : DesignTimeBehaviour<Group>
    {
        public override bool GetProvidesCustomPropertySources(Group element)
        {
            return true;
        }

        public override IEnumerable<object> GetCustomPropertySources(Group element)
        {
            yield return element;
            foreach (var e in element.Elements)
            {
                // Each child's behaviour is resolved per element. The yield-based enumeration runs
                // this only as the caller iterates.
                var db = Container.Resolve<IDesignTimeBehaviour>(e);
                if (db.ProvidesCustomPropertySources)
                {
                    foreach (var cp in db.GetCustomPropertySources())
                        yield return cp;
                }
                else
                    yield return e;
            }
        }
    }
}
