/*
 * A typed base for in-place editor providers. The object-typed interface members cast the element
 * to T and call the virtual methods, so an element of another type throws InvalidCastException. By
 * default no element is supported, CreateEditor throws NotImplementedException and hiding does
 * nothing.
 */
using System.Windows;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    public class InplaceEditorProvider<T> : StatelessImplementation, IInplaceEditorProviderImplementation
    {
        #region IInplaceEditorProviderImplementation Members

        public virtual bool GetSupportEditor(T element)
        {
            return false;
        }

        public virtual FrameworkElement CreateEditor(T element, string text)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The base holds nothing, so there is nothing to release when the editor is hidden.
        /// </summary>
        public virtual void OnHideEditor(T element, FrameworkElement editor)
        {
        }

        #region Private members

        bool IInplaceEditorProviderImplementation.GetSupportEditor(object element)
        {
            return GetSupportEditor(((T)element));
        }

        FrameworkElement IInplaceEditorProviderImplementation.CreateEditor(object element, string text)
        {
            return CreateEditor(((T)element), text);
        }

        void IInplaceEditorProviderImplementation.OnHideEditor(object element, FrameworkElement editor)
        {
            OnHideEditor(((T)element), editor);
        }
        #endregion

        #endregion
    }
}
