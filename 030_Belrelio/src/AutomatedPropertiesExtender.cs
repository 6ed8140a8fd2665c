/*
 * Forwards property reads and writes, keyed by AutomatedPropertyKey, to a privately held Automated
 * element. The element is set by the constructor that takes it or by IStatefulImplementation.Init,
 * which casts the key argument to Automated. After the parameterless constructor, Init must run
 * before SetValue or GetValue, because Element stays null until then.
 */
using System.Linq.Expressions;
using Belrelio.Dispatch;
namespace Belrelio
{
    /// <summary>
    /// Extends automated element by new properties via their name
    /// </summary>
    public abstract class AutomatedPropertiesExtender : IStatefulImplementation
    {
        #region Constructors

        public AutomatedPropertiesExtender()
        {

        }
        public AutomatedPropertiesExtender(Automated element)
        {
            Element = element;
        }

        #endregion

        #region Methods

        public void SetValue(AutomatedPropertyKey property, object value)
        {
            Element.SetValue(property, value);
        }
        public object GetValue(AutomatedPropertyKey property)
        {
            return Element.GetValue(property);
        }

        #endregion

        #region Properties

        private Automated Element
        {
            get;
            set;
        }

        #endregion

        #region IStatefulImplementation Members

        void IStatefulImplementation.Init(IContainer container, object key)
        {
            // The cast throws if key is not an Automated.
            Element = (Automated)key;
        }

        #endregion
    }
}
