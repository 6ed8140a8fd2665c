using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Content control with a Header, an AdditionalContent slot and an IsExpanded flag that starts
    /// true. The class does nothing when IsExpanded changes; showing and hiding the content is up
    /// to the default style.
    /// </summary>
    public sealed class GroupControl : ContentControl
    {
        public GroupControl()
            : base()
        {
            // Without this key WPF would use ContentControl's style instead of the one keyed to
            // this type.
            this.DefaultStyleKey = typeof(GroupControl);
        }

        #region Properties

        //定义依赖属性，依赖属性的规范写法，使用GetValue，SetValue来变更依赖属性，而不是直接包装，这样就可以让其他知道。
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Header.  
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(GroupControl), new PropertyMetadata(null));

        public object AdditionalContent
        {
            get { return GetValue(AdditionalContentProperty); }
            set { SetValue(AdditionalContentProperty, value); }
        }

        // Using a DependencyProperty as the backing store for AdditionalContent.  
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AdditionalContentProperty =
            DependencyProperty.Register("AdditionalContent", typeof(object), typeof(GroupControl), new PropertyMetadata(null));

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsExpanded.  
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(GroupControl), new PropertyMetadata(true));

        #endregion
    }
}
