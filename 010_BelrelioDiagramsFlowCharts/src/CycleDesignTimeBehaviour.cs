/*
 * Feeds the property editor the Cycle itself followed by the property sources of each child part,
 * and forbids copying its children.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Design;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviour(typeof(Cycle))]
    public class CycleDesignTimeBehaviour : DesignTimeBehaviour<Cycle>
    {
        public override bool GetProvidesCustomPropertySources(Cycle element)
        {
            return true;
        }
        public override IEnumerable<object> GetCustomPropertySources(Cycle element)
        {
            yield return element;
            // Each child's own design-time behaviour is resolved. If it supplies custom sources,
            // those are yielded in place of the child; otherwise the child itself is yielded.
            // Because the iterator runs lazily, Elements is read only when the sequence is
            // consumed.
            foreach(CyclePartBase el in element.Elements)
            {
                IDesignTimeBehaviour db=this.Container.Resolve<IDesignTimeBehaviour>(el);
                if(db.ProvidesCustomPropertySources)
                {
                    foreach(object p in db.GetCustomPropertySources())
                    {
                        yield return p;
                    }
                }
                else
                {
                    yield return el;
                }
            }
        }
        public override bool CanChildBeCopied(Cycle element)
        {
            return false;
        }
    }
}
