/*
 * Presents a group and its members to the designer as a flat sequence of property sources, so a
 * property editor can work on the group and its children together.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[DesignTimeBehaviour(typeof(Group))]
public class GroupDesignTimeBehaviour : DesignTimeBehaviour<Group>
{
    public override bool GetProvidesCustomPropertySources(Group element) => true;

    public override IEnumerable<object> GetCustomPropertySources(Group element)
    {
        // The group itself comes first, and its children follow in collection order. The sequence
        // is lazy, so each child's behaviour is resolved only when the caller enumerates that far.
        yield return element;
        foreach (var e in element.Elements)
        {
            var behaviour = Container.Resolve<IDesignTimeBehaviour>(e);
            if (behaviour.ProvidesCustomPropertySources)
            {
                foreach (var cp in behaviour.GetCustomPropertySources())
                {
                    yield return cp;
                }
            }
            else
            {
                yield return e;
            }
        }
    }
}
