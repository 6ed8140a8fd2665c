using System;

namespace Belrelio
{
	/// <summary>
	/// Supplies named styles to StyledAutomated objects; Changed tells them to look their style up again.
	/// </summary>
	public interface IStyleProvider
	{
		AutomatedStyleBase GetStyle(string styleName);
		event EventHandler Changed;
	}
}
