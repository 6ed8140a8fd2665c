/*
 * Supplies the objects whose properties are edited for a group: the group itself first, then, for
 * each child in order, either the sources supplied by that child's resolved design-time behaviour
 * or the child itself.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour( typeof(Group) )]
    public class GroupDesignTimeBehaviour : DesignTimeBehaviour<Group>
    {

        public override IEnumerable<object> GetCustomPropertySources(Group element)
        {
            yield return element;
            foreach (var e in element.Elements)
            {
                var behaviour = this.Container.Resolve<IDesignTimeBehaviour>(e);
                if (behaviour.ProvidesCustomPropertySources)
                {
                    foreach (var el in behaviour.GetCustomPropertySources())
                        yield return el;
                }
                else
                    yield return e;
            }
        }

        public override bool GetProvidesCustomPropertySources(Group element)
        {
            // This returns true for every group, whatever its contents.
            return true;
        }
    }
}
