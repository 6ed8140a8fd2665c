using System.ComponentModel;

namespace Belrelio
{
    /// <summary>
    /// An automated object whose styled properties fall back to a style chosen by name from an
    /// attached style provider. A change to StyleName, a new provider or a provider Changed event
    /// calls UpdateStyle, which fetches the style and moves the PropertyChanged subscription to it.
    /// Styled properties without a local value are computed from the style in ComputeDefaultValue.
    /// A style swap or a change on the style is therefore re-announced as this object's own
    /// property change.
    /// </summary>
    public class StyledAutomated : Automated
    {
        public const string DefaultStyleName = "Normal";

        [AutomatedProperty(DefaultValue = DefaultStyleName, IsNotNull = true)]
        public string StyleName
        {
            get
            {
                return (string)GetValue(StyleNamePropertyKey);
            }
            set
            {
                SetValue(StyleNamePropertyKey, value);
            }
        }

        /// <summary>
        /// The method is static because the property key holds one callback for all instances, and
        /// sender identifies which instance changed.
        /// </summary>
        private static void StyleNameChanged(object sender, string propertyName, object oldValue)
        {
            (sender as StyledAutomated).OnStyleNameChanged();
        }

        private void OnStyleNameChanged()
        {
            UpdateStyle();
        }

        protected IStyleProvider StyleProvider { get; private set; }

        public static readonly AutomatedPropertyKey StyleNamePropertyKey = new AutomatedPropertyKey(
            StyleNameChanged);

        private AutomatedStyleBase style;

        internal AutomatedStyleBase Style
        {
            get { return style; }
            private set
            {
                // Reference comparison skips the work when the provider returns the same style
                // object again.
                if (style != value)
                {
                    if (style != null)
                    {
                        style.PropertyChanged -= style_PropertyChanged;
                    }
                    style = value;
                    if (style != null)
                    {
                        style.PropertyChanged += style_PropertyChanged;
                    }
                    // Notifications are raised after the swap, so listeners that re-read a
                    // property get values from the new style.
                    NotifyStylePropertiesChanged();
                    OnStyleChanged();
                }
            }
        }

        protected virtual void OnStyleChanged()
        {
        }
        
        void style_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The style's property name is re-raised as this object's own. This also happens when
            // a local value hides the style value.
            RaisePropertyChanged(e.PropertyName);
            OnStylePropertyChanged(e.PropertyName);
        }

        protected virtual void OnStylePropertyChanged(string propertyName)
        {
        }

        private void NotifyStylePropertiesChanged()
        {
            foreach (AutomatedPropertyKey property in AutomatedType.GetModelType(GetType()).Properties)
            {
                // Properties with a local value are skipped because the style does not change what
                // they return.
                if (property.StyleInterface != null && !HasLocalValue(property))
                {
                    RaisePropertyChanged(property.Name);
                }
            }
        }

        public virtual void AttachStylesProvider(IStyleProvider provider)
        {
            if (provider != StyleProvider)
            {
                if (StyleProvider != null)
                {
                    StyleProvider.Changed -= styleProvider_Changed;
                }

                StyleProvider = provider;

                if (StyleProvider != null)
                {
                    StyleProvider.Changed += styleProvider_Changed;
                }
                UpdateStyle();
            }
        }

        void styleProvider_Changed(object sender, System.EventArgs e)
        {
            UpdateStyle();
        }

        protected void UpdateStyle()
        {
            // A null, empty or whitespace style name clears the style just as a missing provider
            // does, so styled properties fall back to their key defaults.
            if (StyleProvider != null && !string.IsNullOrWhiteSpace(GetActualStyleName()))
            {
                Style = StyleProvider.GetStyle(GetActualStyleName());
            }
            else
            {
                Style = null;
            }
        }

        /// <summary>
        /// Subclasses can override this to choose a style other than StyleName. UpdateStyle uses it
        /// both for the check and for the lookup.
        /// </summary>
        protected virtual string GetActualStyleName()
        {
            return StyleName;
        }

        internal override object ComputeDefaultValue(AutomatedPropertyKey property)
        {
            // The lookup goes by style interface and name. If there is no style, or the style has
            // no matching property, the key's own DefaultValue is used.
            if (style != null && property.StyleInterface != null)
            {
                AutomatedPropertyKey styleProperty = style.GetProperty(property.StyleInterface, property.Name);
                if (styleProperty != null)
                {
                    return style.GetValue(styleProperty);
                }
            }
            return property.DefaultValue;
        }
    }
}
