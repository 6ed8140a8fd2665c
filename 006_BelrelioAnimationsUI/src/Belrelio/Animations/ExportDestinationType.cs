/*
 * Two-member enum with implicit values: File is 0 and Folder is 1.
 */
namespace Belrelio.Animations
{
    public enum ExportDestinationType
    {
        File,
        Folder,
    }
}
