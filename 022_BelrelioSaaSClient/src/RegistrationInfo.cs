/*
 * Carries the email, password, display name and application name for registering an account.
 */
namespace ServiceReference
{
    public class RegistrationInfo
    {
        public string EMail { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
        public string ApplicationName { get; set; }     

    }
}
