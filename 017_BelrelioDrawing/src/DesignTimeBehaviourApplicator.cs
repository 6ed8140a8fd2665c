/*
 * Exposes IDesignTimeBehaviour for one bound element by forwarding each member to Implementation,
 * with Key as the element argument. The two flags are read-only properties backed by the Get
 * methods, so they are queried again on every read rather than stored.
 */
using System;
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    public class DesignTimeBehaviourApplicator : DispatchApplicator<object, IDesignTimeBehaviourImplementation>, IDesignTimeBehaviour
	{
        public void OnElementDeleted(object deletedElement)
		{
			Implementation.OnElementDeleted(Key, deletedElement);
		}

        /// <summary>
        /// Not cached: each read calls Implementation again.
        /// </summary>
        public bool AlwaysKeepAspectRatio
		{
			get
			{
				return Implementation.GetAlwaysKeepAspectRatio(Key);
			}
		}

        public bool ProvidesCustomPropertySources
		{
			get
			{
				return Implementation.GetProvidesCustomPropertySources(Key);
			}
		}

		/// <summary>
		/// Whatever Implementation returns, including null, is passed on unchanged.
		/// </summary>
		public IEnumerable<object> GetCustomPropertySources()
		{
			return Implementation.GetCustomPropertySources(Key);
		}

        public bool CanBeReplacedWith(Type type)
		{
			return Implementation.CanBeReplacedWith(Key, type);
		}

        public void OnReplace(object newElement)
		{
			Implementation.OnReplace(Key, newElement);
		}

        public bool CanBeDeleted()
		{
			return Implementation.CanBeDeleted(Key);
		}

        public bool CanBeCopied()
		{
			return Implementation.CanBeCopied(Key);
		}

        public bool CanChildBeDeleted()
		{
			return Implementation.CanChildBeDeleted(Key);
		}

        public bool CanChildBeCopied()
		{
			return Implementation.CanChildBeCopied(Key);
		}

		public void ShowEditor(string startText)
		{
			Implementation.ShowEditor(Key, startText);
		}

        /// <summary>
        /// The parent is passed through as is; Key is the candidate child.
        /// </summary>
        public bool CanBeChildOf(object parentElement)
		{
			return Implementation.CanBeChildOf(Key, parentElement);
		}
    }
}
