/*
 * Adapts a dispatch implementation to the parameterless IAdornersProvider, passing the bound Key
 * as the element and the caller's list on to Implementation.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	public class AdornersProviderApplicator : DispatchApplicator<object, IAdornersProviderImplementation>, IAdornersProvider
	{
		public void GetAdorners(IList<Adorner> adorners)
		{
			Implementation.GetAdorners(Key, adorners);
		}

		public void GetHighlightAdorners(IList<Adorner> adorners)
		{
			Implementation.GetHighlightAdorners(Key, adorners);
		}

		public void GetConnectAdorners(IList<Adorner> adorners)
		{
			Implementation.GetConnectAdorners(Key, adorners);
		}
	}
}
