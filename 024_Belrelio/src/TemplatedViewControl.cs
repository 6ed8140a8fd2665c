/*
 * Base for a templated control that shows a view for a model of type TModel. Setting Container
 * creates the model through ViewInjector, and the model is pushed into the template's "root"
 * element both when the model changes and when a template is applied, so either order works. The
 * root either holds an IModelSource resource under the key "ModelSource", which receives the
 * model, or else gets the model as its DataContext. Through IModelSource the control can also be
 * handed a model from outside.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrelio
{
    /// <summary>
    /// Represents a control which display View for given Model.
    /// </summary>
    /// <typeparam name="TModel">The model type.</typeparam>
    [TemplatePart(Name = RootElementName, Type = typeof(FrameworkElement))]
    public abstract class TemplatedViewControl<TModel>
        : Control, IView, IModelSource
        where TModel : NavigationModel
    {
        /// <summary>
        /// Identifies the Container dependency property.
        /// </summary>
        public static readonly DependencyProperty ContainerProperty;

        /// <summary>
        /// Name of the template part that receives the model; a template without it leaves the
        /// model unattached.
        /// </summary>
        private const string RootElementName = "root";

        static TemplatedViewControl()
        {
            // Registered in the static constructor, so each closed generic type registers its own
            // Container property owned by TemplatedViewControl<TModel>.
            ContainerProperty = DependencyProperty.Register("Container", typeof(IContainer), typeof(TemplatedViewControl<TModel>), new PropertyMetadata(OnContainerChanged));
        }

        private TModel model;

        private FrameworkElement rootElement;

        ViewModel IModelSource.Model
        {
            get
            {
                return this.Model;
            }

            set
            {
                // The cast throws InvalidCastException when the given model is not a TModel.
                this.Model = (TModel)value;
            }
        }

        System.Type IModelSource.ModelType
        {
            get
            {
                return typeof(TModel);
            }
        }

        /// <summary>
        /// Gets or sets a model.
        /// </summary>
        public TModel Model
        {
            get
            {
                return this.model;
            }

            set
            {
                // Reference comparison: assigning the same model again skips the root update and
                // OnModelChanged.
                if (this.model != value)
                {
                    this.model = value;

                    this.UpdateRootElement();

                    this.OnModelChanged();
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.rootElement = base.GetTemplateChild(RootElementName) as FrameworkElement;
            this.UpdateRootElement();
        }

        private void UpdateRootElement()
        {
            if (this.rootElement != null && this.Model != null)
            {
                IModelSource modelSource = this.rootElement.Resources["ModelSource"] as IModelSource;

                if (modelSource != null)
                {
                    modelSource.Model = this.Model;
                }
                else
                {
                    this.rootElement.DataContext = this.Model;
                }
            }            
        }

        protected virtual void OnModelChanged()
        {
        }
        
        /// <summary>
        /// Gets or sets a container.
        /// </summary>
        public IContainer Container
        {
            get { return (IContainer)GetValue(ContainerProperty); }
            set { SetValue(ContainerProperty, value); }
        }       

        private static void OnContainerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {           
            TemplatedViewControl<TModel> control = d as TemplatedViewControl<TModel>;			
            control.OnContainerChanged((IContainer)e.NewValue, (IContainer)e.OldValue);
        }

        protected virtual void OnContainerChanged(IContainer newValue, IContainer oldValue)
        {
            if (newValue != oldValue)
            {
                if (newValue != null)
                {
                    // The as cast gives null when ViewInjector returns something other than a
                    // TModel, which clears the model just as a null container does.
                    this.Model = ViewInjector.CreateModel(newValue, typeof(TModel)) as TModel;                
                }
                else
                {
                    this.Model = null;
                }
            }
        }        
    }
}
