using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{

	/// <summary>
	/// A base smart tags provider for mockups
	/// </summary>
	public class MockupSmartTagProvider<T> : SmartTagsProvider<T> where T : class
	{
		/// <summary>
		/// Uses the name as its own default text.
		/// </summary>
		protected string Localize(string name)
		{
			return Localize(name, name);
		}

		/// <summary>
		/// Returns the default text and never consults the name.
		/// </summary>
		protected string Localize(string name, string @default)
		{
			return @default;
		}
	}

}
