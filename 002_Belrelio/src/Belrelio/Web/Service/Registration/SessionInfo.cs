namespace Belrelio.Web.Service.Registration {
    using System.Runtime.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessionInfo", Namespace="http://schemas.datacontract.org/2004/07/Belrelio.Web.Service.Registration")]
    public class SessionInfo : object {
        private Belrelio.Web.Services.Session SessionField;
        private User UserField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Belrelio.Web.Services.Session Session {
            get {
                return this.SessionField;
            }
            set {
                this.SessionField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public User User {
            get {
                return this.UserField;
            }
            set {
                this.UserField = value;
            }
        }
    }
}
