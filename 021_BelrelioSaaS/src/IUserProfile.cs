/*
 * Profile data passed to SaveProfile; it carries only a display name.
 */
namespace Belrelio.SaaS
{
    public interface IUserProfile
    {
        string DisplayName { get; }
    }
}
