/*
 * Stores a scene timeline together with drawing elements as one serialized object.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Animations
{
    [StoredClass("AnimationClipboardData")]
    public class AnimationClipboardData
    {
        [StoredProperty]
        public SceneTimeline Timeline { get; set; }

        /// <summary>
        /// This property is get-only and starts empty, so callers add to the list rather than
        /// replace it.
        /// </summary>
        [StoredProperty]
        public List<IDrawingElement> Elements { get; } = new List<IDrawingElement>();
    }
}
