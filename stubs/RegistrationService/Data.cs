// Stand-in for the hosted registration web service: the data it sends, in the data contracts
// that the client's ServiceReference types (plain classes in namespace ServiceReference) read,
// and in those of the Android client (Belrelio.Web.Service.Registration, Belrelio.Web.Services).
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
    /// The same data in the data contracts that the Android client's types declare; a reply holds
    /// both forms, and each client skips the members of the other's contracts.
    /// </summary>
    static class AndroidContract
    {
        public const string Registration = "http://schemas.datacontract.org/2004/07/Belrelio.Web.Service.Registration";
        public const string Services = "http://schemas.datacontract.org/2004/07/Belrelio.Web.Services";

        public static object From(object value)
        {
            switch (value)
            {
                case UserData user:
                    return new AndroidUserData
                    {
                        DisplayName = user.DisplayName, EMail = user.EMail, Id = user.Id, IsAdmin = user.IsAdmin, Sign = user.Sign,
                        Licenses = Array.ConvertAll(user.Licenses ?? new LicenseData[0], l => new AndroidLicenseData
                        {
                            Email = l.Email, ExpirationDate = l.ExpirationDate, IsSubscriptionAdmin = l.IsSubscriptionAdmin,
                            IsTrial = l.IsTrial, LicenseType = l.LicenseType, ProductName = l.ProductName, UserCount = l.UserCount
                        })
                    };
                case SessionInfoData info:
                    return new AndroidSessionInfoData
                    {
                        Session = new AndroidSessionData { Id = info.Session.Id, UserId = info.Session.UserId },
                        User = (AndroidUserData)From(info.User)
                    };
                default:
                    return null;
            }
        }
    }

    [DataContract(Name = "UserBase", Namespace = AndroidContract.Services)]
    public class AndroidUserBaseData
    {
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string EMail { get; set; }
        [DataMember] public int Id { get; set; }
        [DataMember] public bool IsAdmin { get; set; }
        [DataMember] public string Sign { get; set; }
    }

    [DataContract(Name = "User", Namespace = AndroidContract.Registration)]
    public class AndroidUserData : AndroidUserBaseData
    {
        [DataMember] public AndroidLicenseData[] Licenses { get; set; }
    }

    [DataContract(Name = "License", Namespace = AndroidContract.Registration)]
    public class AndroidLicenseData
    {
        [DataMember] public string Email { get; set; }
        [DataMember] public DateTime ExpirationDate { get; set; }
        [DataMember] public bool IsSubscriptionAdmin { get; set; }
        [DataMember] public bool IsTrial { get; set; }
        [DataMember] public string LicenseType { get; set; }
        [DataMember] public string ProductName { get; set; }
        [DataMember] public int UserCount { get; set; }
    }

    [DataContract(Name = "Session", Namespace = AndroidContract.Services)]
    public class AndroidSessionData
    {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public int UserId { get; set; }
    }

    [DataContract(Name = "SessionInfo", Namespace = AndroidContract.Registration)]
    public class AndroidSessionInfoData
    {
        [DataMember] public AndroidSessionData Session { get; set; }
        [DataMember] public AndroidUserData User { get; set; }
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
