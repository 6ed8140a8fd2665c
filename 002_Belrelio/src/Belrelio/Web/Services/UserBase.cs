namespace Belrelio.Web.Services {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserBase", Namespace="http://schemas.datacontract.org/2004/07/Belrelio.Web.Services")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Belrelio.Web.Service.Registration.User))]
    public class UserBase : object {
        private string DisplayNameField;
        private string EMailField;
        private int IdField;
        private bool IsAdminField;
        private string SignField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayName {
            get {
                return this.DisplayNameField;
            }
            set {
                this.DisplayNameField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EMail {
            get {
                return this.EMailField;
            }
            set {
                this.EMailField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAdmin {
            get {
                return this.IsAdminField;
            }
            set {
                this.IsAdminField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Sign {
            get {
                return this.SignField;
            }
            set {
                this.SignField = value;
            }
        }
    }
}
