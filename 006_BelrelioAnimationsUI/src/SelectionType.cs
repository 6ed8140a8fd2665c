/*
 * Six implicitly numbered members, NotDefined (0) through Timeline (5).
 */
namespace Belrelio.Animations.UI
{
    public enum SelectionType
    {
        NotDefined,
        Empty,
        Shape,
        Defaults,
        KeyFrame,
        Timeline,
    }
}
