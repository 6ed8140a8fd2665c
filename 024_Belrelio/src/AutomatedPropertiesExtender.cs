using Belrelio.Dispatch;

namespace Belrelio
{
    /// <summary>
    /// Defines a base class for classes that extend other classes with new properties. Implementations should call static methods in their derived classes.
    /// </summary>
	public abstract class AutomatedPropertiesExtender : IStatefulImplementation
	{
        /// <summary>
        /// Leaves Element unset; IStatefulImplementation.Init must run before SetValue or GetValue.
        /// </summary>
        public AutomatedPropertiesExtender()
        {

        }

		public AutomatedPropertiesExtender(Automated element)
		{
			Element = element;
		}
		
		public void SetValue(AutomatedPropertyKey property, object value)
		{
			Element.SetValue(property, value);
		}
		
		public object GetValue(AutomatedPropertyKey property)
		{
			return Element.GetValue(property);
		}
		
		Automated Element { get; set; }
		
		/// <summary>
		/// The key passed by the container is taken as the extended element and must be an
		/// Automated, or the cast throws.
		/// </summary>
		void IStatefulImplementation.Init(IContainer container, object key)
		{
			Element = (Automated)key;
		}
	}
}
