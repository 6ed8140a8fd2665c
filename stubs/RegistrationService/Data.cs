// Stand-in for the hosted registration web service: the data it sends, in the data contracts
// that the client's ServiceReference types (plain classes in namespace ServiceReference) read.
using System;
using System.Runtime.Serialization;

namespace Belrelio.Stubs.RegistrationService
{
    static class Contract
    {
        public const string Namespace = "http://schemas.datacontract.org/2004/07/ServiceReference";
    }

    [DataContract(Name = "User", Namespace = Contract.Namespace)]
    public class UserData
    {
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string EMail { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public bool IsAdmin { get; set; }
        [DataMember] public LicenseData[] Licenses { get; set; }
        [DataMember] public string Sign { get; set; }
    }

    [DataContract(Name = "License", Namespace = Contract.Namespace)]
    public class LicenseData
    {
        [DataMember] public string Email { get; set; }
        [DataMember] public DateTime ExpirationDate { get; set; }
        [DataMember] public bool IsSubscriptionAdmin { get; set; }
        [DataMember] public bool IsTrial { get; set; }
        [DataMember] public string LicenseType { get; set; }
        [DataMember] public string ProductName { get; set; }
        [DataMember] public int UserCount { get; set; }
    }

    [DataContract(Name = "Session", Namespace = Contract.Namespace)]
    public class SessionData
    {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public int UserId { get; set; }
    }

    [DataContract(Name = "SessionInfo", Namespace = Contract.Namespace)]
    public class SessionInfoData
    {
        [DataMember] public SessionData Session { get; set; }
        [DataMember] public UserData User { get; set; }
    }

    [DataContract(Name = "Subscription", Namespace = Contract.Namespace)]
    public class SubscriptionData
    {
    }

    /// <summary>
    /// A registered account, kept in memory.
    /// </summary>
    class Account
    {
        public int Id;
        public string EMail;
        public string Password;
        public string DisplayName;
        public string ApplicationName;
        public DateTime Registered;
    }
}
