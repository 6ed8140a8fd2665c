namespace Belrelio.SaaS
{
    /// <summary>
    /// The captions of the account tool bar and the trial banner, from the "Account" section of the localized strings.
    /// </summary>
    public class UserStrings
    {
        /// <summary>
        /// A string of the "Account" section, or the default when there is none; the other account
        /// forms' captions read theirs through it too.
        /// </summary>
        internal static string Get(string name, string defaultValue)
        {
            return LocalizationService.Current?.GetString("Account", name, defaultValue) ?? defaultValue;
        }

        public string TrialMessage => Get(nameof(TrialMessage), "You are using a trial version.");

        public string BuyNow => Get(nameof(BuyNow), "Buy now");

        public string SignIn => Get(nameof(SignIn), "Sign In");

        public string Account => Get(nameof(Account), "Account");

        public string Login => Get(nameof(Login), "Log in");

        public string Logout => Get(nameof(Logout), "Log out");

        public string Register => Get(nameof(Register), "Register");
    }
}
