/*
 * Exposes a list of generated elements.
 */
using System.Collections.Generic;

namespace Belrelio.Animations
{
    public interface IGeneratedContent
    {
        IList<Element> GeneratedElements { get; }
    }
}
