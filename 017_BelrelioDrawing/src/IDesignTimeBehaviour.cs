using System;
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Design-time rules that the editor queries per element before delete, copy, replace and
    /// reparent.
    /// </summary>
    [DispatchInterface(Key = typeof(object), ImplementationInterface = typeof(IDesignTimeBehaviourImplementation), Applicator = typeof(DesignTimeBehaviourApplicator), SupportInheritance = true)]
	public interface IDesignTimeBehaviour
	{
        /// <summary>
        /// Notifies the element that another element was deleted.
        /// </summary>
        void OnElementDeleted(object deletedElemenet);

        /// <summary>
        /// Specifies whether we should always keep aspect ratio while resizing element by points.
        /// </summary>
        bool AlwaysKeepAspectRatio { get; }

        /// <summary>
        /// Specifies whether element provides custom properties to inspector.
        /// </summary>
        bool ProvidesCustomPropertySources { get; }

        /// <summary>
        /// Enumerates provided properties objects.
        /// </summary>
        IEnumerable<object> GetCustomPropertySources();

        /// <summary>
        /// Method should return true if the current element could be replaced with the element of specified type.
        /// </summary>
        bool CanBeReplacedWith(Type type);

        /// <summary>
        /// Current element should be replaced with the specified one.
        /// </summary>
        void OnReplace(object newElement);

        /// <summary>
        /// The editor checks this before deleting the element.
        /// </summary>
        bool CanBeDeleted();
        /// <summary>
        /// The editor checks this before copying the element.
        /// </summary>
        bool CanBeCopied();

		/// <summary>
		/// Indicates whether child elements of a current element can be deleted.
		/// </summary>
		bool CanChildBeDeleted();

		/// <summary>
		/// Indicates whether child elements of the current element can be copied.
		/// </summary>
		bool CanChildBeCopied();

		/// <summary>
		/// Indicates whether the current element can be a child of a specified parent.
		/// </summary>
		bool CanBeChildOf(object parentElement);

		/// <summary>
		/// Opens direct editing with the given initial text.
		/// </summary>
		void ShowEditor(string startText);
	}

    /// <summary>
    /// Same members as IDesignTimeBehaviour, with the target element passed as the first argument.
    /// </summary>
    public interface IDesignTimeBehaviourImplementation
    {
        /// <summary>
        /// The element is informed of the removal of another element.
        /// </summary>
        void OnElementDeleted(object element, object deletedElement);

        /// <summary>
        /// Specifies whether we should always keep aspect ratio while resizing element by points.
        /// </summary>
        bool GetAlwaysKeepAspectRatio(object element);

        /// <summary>
        /// Specifies whether element provides custom properties to inspector.
        /// </summary>
        bool GetProvidesCustomPropertySources(object element);

        /// <summary>
        /// Enumerates provided properties objects.
        /// </summary>
        IEnumerable<object> GetCustomPropertySources(object element);

        /// <summary>
        /// Method should return true if the current element could be replaced with the element of specified type.
        /// </summary>
        bool CanBeReplacedWith(object element, Type type);

        /// <summary>
        /// Current element should be replaced with the specified one.
        /// </summary>
        void OnReplace(object element, object newElement);

        /// <summary>
        /// Element-specific delete permission.
        /// </summary>
        bool CanBeDeleted(object element);
        /// <summary>
        /// Element-specific copy permission.
        /// </summary>
        bool CanBeCopied(object element);

		/// <summary>
		/// Indicates whether child elements of a current element can be deleted.
		/// </summary>
		bool CanChildBeDeleted(object element);

		/// <summary>
		/// Whether the children of the element can be copied.
		/// </summary>
		bool CanChildBeCopied(object element);

		/// <summary>
		/// Indicates whether the current element can be a child of a specified parent.
		/// </summary>
		bool CanBeChildOf(object element, object parentElement);

		/// <summary>
		/// Handles direct editing element using intermediate control (text box, mask box etc..)
		/// </summary>
		void ShowEditor(object element, string startText);
	}
}
