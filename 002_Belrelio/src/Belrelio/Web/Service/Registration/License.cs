namespace Belrelio.Web.Service.Registration {
    using System.Runtime.Serialization;
    using System;
    using Belrelio.SaaS;

    public partial class License
    {
        public static License CreateLicense(Boolean isTrial, String licenseType, String email, DateTime expirationhDate, 
            Int32 userCount, bool isSubscriptionAdmin)
        {
            License license = new License()
            {
                LicenseType = licenseType,
                Email = email,
                ExpirationDate = expirationhDate,
                IsTrial = isTrial,
                UserCount = userCount,
                IsSubscriptionAdmin = isSubscriptionAdmin,
            };
            return license;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="License", Namespace="http://schemas.datacontract.org/2004/07/Belrelio.Web.Service.Registration")]
    public partial class License : object, Belrelio.SaaS.ILicense {
        private string EmailField;
        private System.DateTime ExpirationDateField;
        private bool IsSubscriptionAdminField;
        private bool IsTrialField;
        private string LicenseTypeField;
        private string ProductNameField;
        private int UserCountField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                this.EmailField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ExpirationDate {
            get {
                return this.ExpirationDateField;
            }
            set {
                this.ExpirationDateField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSubscriptionAdmin {
            get {
                return this.IsSubscriptionAdminField;
            }
            set {
                this.IsSubscriptionAdminField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTrial {
            get {
                return this.IsTrialField;
            }
            set {
                this.IsTrialField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenseType {
            get {
                return this.LicenseTypeField;
            }
            set {
                this.LicenseTypeField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductName {
            get {
                return this.ProductNameField;
            }
            set {
                this.ProductNameField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserCount {
            get {
                return this.UserCountField;
            }
            set {
                this.UserCountField = value;
            }
        }
    }
}
