/*
 * Exposes read-only string properties whose values are looked up on every read: each one resolves
 * IApplicationConstants from the container and casts the entry stored under a fixed key to string.
 */
namespace Belrelio.Diagrams
{
    public class AboutModel : ViewModel
    {
        public AboutModel(IContainer container) 
            :base(container)
        {
        }

        /// <summary>
        /// Nothing is cached and no property-changed notification is raised, so a bound view sees a
        /// new constant value only when it reads the property again; the string cast throws if an
        /// entry holds a value of another type.
        /// </summary>
        public string ApplicationFullName
        {
            get
            {
                return (string)Container.Resolve<IApplicationConstants>()["ApplicationFullName"];
            }
        }

        public string WebSiteName
        {
            get
            {
                return (string)Container.Resolve<IApplicationConstants>()["WebSiteName"];
            }
        }

        public string WebSiteUrl
        {
            get
            {
                return (string)Container.Resolve<IApplicationConstants>()["WebSiteUrl"];
            }
        }

        public string WebSupportName
        {
            get
            {
                return (string)Container.Resolve<IApplicationConstants>()["WebSupportName"];
            }
        }

        public string WebSupportUrl
        {
            get
            {
                return (string)Container.Resolve<IApplicationConstants>()["WebSupportUrl"];
            }
        }

        public string PrivacyUrl
        {
            get
            {
                return (string)Container.Resolve<IApplicationConstants>()["PrivacyUrl"];
            }
        }

        public string Copyright
        {
            get
            {
                return (string)Container.Resolve<IApplicationConstants>()["Copyright"];
            }
        }
    }
}
