/*
 * Three-member enum with implicit values: Embedded 0, SeparateFile 1, CDN 2.
 */
namespace Belrelio.Animations
{
    public enum ResourcePlacement
    {
        Embedded,
        SeparateFile,
        CDN
    }

}
