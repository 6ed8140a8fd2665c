/*
 * Credentials that Login sends to the server as a JSON body.
 */
namespace Belrelio.SaaS.Client
{
    public class LoginInfo
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
    }
}
