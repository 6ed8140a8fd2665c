/*
 * Pairs the list of event names an object supports with its collection of attached events.
 */
using System.Collections.Generic;

namespace Belrelio.Animations
{
    public interface ISupportEvents
    {
        IReadOnlyList<string> SupportedEvents { get; }

        ElementEventCollection Events { get; }
    }
}
