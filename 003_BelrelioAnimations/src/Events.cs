/*
 * Fixed, read-only lists of the event names offered for elements, for scenes and for scene
 * timelines.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrelio.Animations
{
    public static class Events
    {
        /// <summary>
        /// All names are lower case, and ByName matching is case-sensitive, so stored names must
        /// keep this exact spelling.
        /// </summary>
        public static readonly IReadOnlyList<string> ElementEvents = new ReadOnlyCollection<string>(new[] { "click", "mousedown", "mouseup", "mouseover", "mouseout" });
        public static readonly IReadOnlyList<string> SceneEvents = new ReadOnlyCollection<string>(new[] { "load", "unload" });
        public static readonly IReadOnlyList<string> SceneTimelineEvents = new ReadOnlyCollection<string>(new[] { "complete" });
    }
}
