using System;

namespace Belrelio
{
	/// <summary>
	/// Marks a type as an internal part of the framework that is left out of the documentation.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, Inherited = false)]
	public sealed class ExcludeDocumentationAttribute : Attribute
	{
	}
}
