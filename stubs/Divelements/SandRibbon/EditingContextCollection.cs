// Stand-in for Divelements.SandRibbon.EditingContextCollection (Divelements SandRibbon for WPF): the editing
// contexts of a ribbon, found by their reference (an unknown reference throws).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
namespace Divelements.SandRibbon
{
	public class EditingContextCollection : Collection<EditingContext>
	{
		public EditingContext this[string reference]
		{
			get
			{
				var context = this.FirstOrDefault(c => c.Reference == reference);
				if (context == null)
					throw new KeyNotFoundException(reference);
				return context;
			}
		}
	}
}
