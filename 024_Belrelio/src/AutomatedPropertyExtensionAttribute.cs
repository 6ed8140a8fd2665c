using System;

namespace Belrelio
{
	/// <summary>
	/// Defines an extension attribute that should be used only to decorate AutomatedPropertyKey instances
	/// </summary>
	public abstract class AutomatedPropertyExtensionAttribute : Attribute
	{
        /// <summary>
        /// Occurs after when the value of corresponding property is changed. Overriders can use this opportunity to change their internal state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="property"></param>
		protected internal virtual void OnPropertyChanged(Automated sender, AutomatedPropertyKey property)
        {

        }
		
        /// <summary>
        /// Occurs whenever new value is applied before saving it into corresponding dictionary of values. Overriders can perform validation (throwing exceptions if validation fails).
        /// </summary>
        /// <param name="property"></param>
        /// <param name="newValue"></param>
		protected internal virtual void Validate(AutomatedPropertyKey property, object newValue)
        {

        }
		
		/// <summary>
		/// Lets derived attributes raise change events through the internal member of Automated.
		/// </summary>
		protected void RaisePropertyChanged(Automated sender, string propertyName)
		{
			sender.RaisePropertyChanged(propertyName);
		}
	}
}
