namespace ServiceReference {
    
    /// <summary>
    /// The profile fields sent by ChangeUserProfile.
    /// </summary>
    public class UserProfile {
        public string DisplayName { get; set; }
    }
}
