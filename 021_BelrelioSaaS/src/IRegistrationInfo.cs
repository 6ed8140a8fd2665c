/*
 * Read-only sign-up fields that IUserService.Register receives during registration.
 */
namespace Belrelio.SaaS
{
    public interface IRegistrationInfo
    {
        string EMail { get; }
        string Password { get; }
        string DisplayName { get; }
    }
}
