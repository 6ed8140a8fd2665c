/*
 * Read-only id, e-mail and display name, as returned for subscription users.
 */
namespace Belrelio.SaaS
{
    public interface IUserInfo
    {
        int Id { get; }
        string EMail { get; }
        string DisplayName { get; }
    }
}
