namespace Belrelio
{
	/// <summary>
	/// Called by an AutomatedPropertyKey after the value of its property has changed on sender.
	/// </summary>
	public delegate void AutomatedPropertyChangedHandler(object sender, string propertyName, object oldValue);
}
