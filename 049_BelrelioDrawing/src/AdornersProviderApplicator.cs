/*
 * Adapts IAdornersProvider to a dispatched implementation. Each of the three adorner requests goes
 * to Implementation together with this applicator's Key, and the implementation adds its adorners
 * to the list the caller supplies.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[ExcludeDocumentation]
	public class AdornersProviderApplicator : DispatchApplicator<object, IAdornersProviderImplementation>, IAdornersProvider
	{
		public void GetAdorners(IList<Adorner> adorners)
		{
			this.Implementation.GetAdorners(Key, adorners);
		}

		public void GetHighlightAdorners(IList<Adorner> adorners)
		{
			this.Implementation.GetHighlightAdorners(Key, adorners);
		}

		public void GetConnectAdorners(IList<Adorner> adorners)
		{
			Implementation.GetConnectAdorners(Key, adorners);
		}
	}
}
