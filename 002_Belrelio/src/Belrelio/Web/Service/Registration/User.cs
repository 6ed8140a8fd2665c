namespace Belrelio.Web.Service.Registration {
    using System.Runtime.Serialization;
    using System;

    public partial class User
    {
        private static readonly SessionInfo guestSession = new SessionInfo()
        {
            User = new User()
            {
                Id = -1,
                EMail = "Guest",
                DisplayName = "Guest",
                IsAdmin = false,
            },
            Session = new Web.Services.Session()
            {
                Id = Guid.NewGuid(),
                UserId = -1
            }
        };
        public static SessionInfo GuestSession
        {
            get
            {
                return guestSession;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="User", Namespace="http://schemas.datacontract.org/2004/07/Belrelio.Web.Service.Registration")]
    public partial class User : Belrelio.Web.Services.UserBase, Belrelio.SaaS.IUser, Belrelio.SaaS.IUserInfo {
        
        private License[] LicensesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public License[] Licenses {
            get {
                return this.LicensesField;
            }
            set {
                this.LicensesField = value;
            }
        }

        public System.Boolean IsAnonimous {
            get {
                return this.Id <= 0;
            }
        }

        public System.Collections.Generic.IEnumerable<Belrelio.SaaS.ILicense> GetLicenses()
        {
            return this.Licenses;
        }
    }
}
