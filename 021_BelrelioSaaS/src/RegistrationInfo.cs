namespace Belrelio.SaaS
{
    /// <summary>
    /// The registration form's data; UserModel registers it only when Validate passes.
    /// </summary>
    public class RegistrationInfo : IRegistrationInfo
    {
        public string EMail { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// An e-mail and a password are required.
        /// </summary>
        public bool Validate()
        {
            return !string.IsNullOrWhiteSpace(EMail) && !string.IsNullOrEmpty(Password);
        }
    }
}
