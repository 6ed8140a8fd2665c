/*
 * Class-only attribute carrying a caption and a category for a toolbox item.
 */
using System;

namespace Belrelio.Drawing
{
	[ExcludeDocumentation]
	[AttributeUsage(AttributeTargets.Class)]
	public class ToolBoxItemAttribute : Attribute
	{
		public string Caption { get; set; }
		public string Category { get; set; }
	}
}
