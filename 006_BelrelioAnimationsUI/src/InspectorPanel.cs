/*
 * Twelve implicitly numbered members, Insert (0) through None (11); inserting a member renumbers
 * all later ones.
 */
namespace Belrelio.Animations.UI
{
    public enum InspectorPanel
    {
        Insert,

        ShapeProperties,
        SceneProperties,
        TimelineProperties,
        KeyFrameProperties,

        Actions,

        Shape,
        Fill,
        Draw,
        Transform,
        Zoom,

        None,
    }
}
