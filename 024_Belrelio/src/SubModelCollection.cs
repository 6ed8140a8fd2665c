using System.Collections.ObjectModel;

namespace Belrelio
{
	/// <summary>
	/// The sub-models of a NavigationModel, keyed by their Name.
	/// </summary>
	public class SubModelCollection : KeyedCollection<string, SubModel>
	{
		protected override string GetKeyForItem(SubModel item)
		{
			return item.Name;
		}
	}
}
