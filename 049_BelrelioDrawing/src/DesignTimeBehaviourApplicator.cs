namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using Belrelio.Dispatch;

    /// <summary>
    /// Applicator for <see cref="IDesignTimeBehaviourImplementation"/> implementations.
    /// </summary>
    [ExcludeDocumentation]
    public class DesignTimeBehaviourApplicator : DispatchApplicator<object, IDesignTimeBehaviourImplementation>, IDesignTimeBehaviour
    {
        /// <summary>Occurs when drawing item is deleted.</summary>
        /// <param name="deletedElement">Deleted element.</param>
        public void OnElementDeleted(object deletedElement)
        {
            this.Implementation.OnElementDeleted(this.Key, deletedElement);
        }

        /// <summary>Gets a value indicating whether all resize operations must keep aspect ratio for rectangle-based elements.</summary>
        public bool AlwaysKeepAspectRatio
        {
            get { return this.Implementation.GetAlwaysKeepAspectRatio(this.Key); }
        }

        /// <summary>Gets a value indicating whether item provides internal property sources.</summary>
        public bool ProvidesCustomPropertySources
        {
            get { return this.Implementation.GetProvidesCustomPropertySources(this.Key); }
        }

        /// <summary>Gets internal property sources.</summary>
        /// <returns>Property sources.</returns>
        public IEnumerable<object> GetCustomPropertySources()
        {
            return this.Implementation.GetCustomPropertySources(this.Key);
        }

        /// <summary>Returns a value indicating whether element can be replaced with another that of specified type.</summary>
        /// <param name="type">Type to replace with.</param>
        /// <returns>A value indicating element can be replaced with another that of specified type.</returns>
        public bool CanBeReplacedWith(Type type)
        {
            return this.Implementation.CanBeReplacedWith(this.Key, type);
        }

        /// <summary>Replaces this object with another one.</summary>
        /// <param name="newElement">New element.</param>
        public void OnReplace(object newElement)
        {
            this.Implementation.OnReplace(this.Key, newElement);
        }

        /// <summary>Gets a value indicating whether item can be deleted.</summary>
        /// <returns>A value indicating whether item can be deleted.</returns>
        public bool CanBeDeleted()
        {
            return this.Implementation.CanBeDeleted(this.Key);
        }

        /// <summary>Gets a value indicating whether item can be copied.</summary>
        /// <returns>A value indicating whether item can be copied.</returns>
        public bool CanBeCopied()
        {
            return this.Implementation.CanBeCopied(this.Key);
        }

        /// <summary>Gets a value indicating whether item's child can be deleted.</summary>
        /// <returns>A value indicating whether item's child can be deleted.</returns>
        public bool CanChildBeDeleted()
        {
            return this.Implementation.CanChildBeDeleted(this.Key);
        }

        /// <summary>Gets a value indicating whether item's child can be copied.</summary>
        /// <returns>A value indicating whether item's child can be copied.</returns>
        public bool CanChildBeCopied()
        {
            return this.Implementation.CanChildBeCopied(this.Key);
        }

        public bool CanBeChildOf(object parentElement)
        {
            return this.Implementation.CanBeChildOf(this.Key, parentElement);
        }

        public void ShowEditor(string startText)
        {
            this.Implementation.ShowEditor(this.Key, startText);
        }
    }
}
