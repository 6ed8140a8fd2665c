/*
 * Stores a picture block under a serialization name and adds a persisted element name that
 * defaults to empty and is not null.
 */
using Belrelio.Framework;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("FlowCharts.NetworkElement")]
	public class NetworkElement : CustomPictureBlock
	{
		public static readonly AutomatedPropertyKey ElementNamePropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = "", IsNotNull = true)]
		public string ElementName
		{
			get { return (string)GetValue(ElementNamePropertyKey); }
			set { SetValue(ElementNamePropertyKey, value); }
		}
	}

}
