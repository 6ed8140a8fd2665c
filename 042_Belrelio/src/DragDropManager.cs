/*
 * Holds one process-wide object slot for drag and drop; every reader sees whatever was set last.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;

namespace Belrelio
{
	public static class DragDropManager
	{
		static object dragObject;

		public static object DragObject
		{
			get
			{
				return dragObject;
			}
			set
			{
				dragObject = value;
			}
		}
	}
}
