/*
 * Describes how an element behaves in the designer: reactions to deletion and replacement, whether
 * it or its children may be deleted or copied, whether it may sit under a given parent, whether it
 * keeps its aspect ratio, custom property sources, and opening an editor with starting text. The
 * implementation interface mirrors each member, taking the element as first argument and turning
 * the two properties into Get methods.
 */
using System;
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface(SupportInheritance = true, Key = typeof(object), ImplementationInterface = typeof(IDesignTimeBehaviourImplementation),
					   Applicator = typeof(DesignTimeBehaviourApplicator))]	                                      
	public interface IDesignTimeBehaviour
	{
		void OnElementDeleted(object deletedElemenet);
		bool AlwaysKeepAspectRatio { get; }
		bool ProvidesCustomPropertySources { get; }
		IEnumerable<object> GetCustomPropertySources();
		bool CanBeReplacedWith(Type type);
		void OnReplace(object newElement);
		bool CanBeDeleted();
		bool CanBeCopied();
		bool CanChildBeDeleted();
		bool CanChildBeCopied();
		bool CanBeChildOf(object parentElement);
		void ShowEditor(string startText);
	}

	[ExcludeDocumentation]
	public interface IDesignTimeBehaviourImplementation
	{
		void OnElementDeleted(object element, object deletedElement);
		bool GetAlwaysKeepAspectRatio(object element);
		bool GetProvidesCustomPropertySources(object element);
		IEnumerable<object> GetCustomPropertySources(object element);
		bool CanBeReplacedWith(object element, Type type);
		void OnReplace(object element, object newElement);
		bool CanBeDeleted(object element);
		bool CanBeCopied(object element);
		bool CanChildBeDeleted(object element);
		bool CanChildBeCopied(object element);
		bool CanBeChildOf(object element, object parentElement);
		void ShowEditor(object element, string startText);
	}
}
