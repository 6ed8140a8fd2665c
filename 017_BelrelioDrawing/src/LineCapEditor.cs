/*
 * Pairs a caption with a selection property of line caps; both are set once in the constructor and
 * cannot change afterwards.
 */
using Belrelio;
using Belrelio.Collections;

namespace Belrelio.Drawing
{
	public sealed class LineCapEditor
	{
		public LineCapEditor(string caption, SelectionProperty<LineCap> property)
		{
			Property = property;
			Caption = caption;
		}

		public SelectionProperty<LineCap> Property
		{
			get;
		}

		public string Caption
		{
			get;
		}
	}
}
