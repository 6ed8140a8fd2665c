namespace ServiceReference {
    
    /// <summary>
    /// A subscription as GetSubscriptions returns it; no caller reads its fields.
    /// </summary>
    public class Subscription {
    }
}
