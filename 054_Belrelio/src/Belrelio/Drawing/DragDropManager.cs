/*
 * Holds the object being dragged in one static slot that every caller in the process shares.
 */
using System;

namespace Belrelio.Drawing
{
	public static class DragDropManager
	{
		public static Object DragObject { get; set; }
	}
}
