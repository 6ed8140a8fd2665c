/*
 * Dependency object that gives a view the sub-model of a parent NavigationModel: whenever
 * ParentModel changes, UpdateModel finds or creates the sub-model named after ModelType and stores
 * it in Model. The generic subclass sets ModelType to its type argument, so sources with the same
 * type and parent share one sub-model.
 */
using System;
using System.Windows;
using System.Linq;
using System.Reflection.Emit;
using System.Windows.Controls;

namespace Belrelio
{
    public abstract class SubModelSource : DependencyObject
    {
        public static readonly DependencyProperty ParentModelProperty
            = DependencyProperty.Register("ParentModel", typeof(NavigationModel), typeof(SubModelSource), new PropertyMetadata(OnParentModelChanged));

        public static readonly DependencyProperty ModelProperty
            = DependencyProperty.Register("Model", typeof(ViewModel), typeof(SubModelSource), null);

        public abstract Type ModelType { get; }

        public NavigationModel ParentModel
        {
            get { return (NavigationModel)GetValue(ParentModelProperty); }
            set { SetValue(ParentModelProperty, value); }
        }

        static void OnParentModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SubModelSource source = d as SubModelSource;

            // Forwards the static change callback to the instance's virtual method with the new
            // and old parents.
            source.OnParentModelChanged((NavigationModel)e.NewValue, (NavigationModel)e.OldValue);
        }

        protected virtual void OnParentModelChanged(NavigationModel newValue, NavigationModel oldValue)
        {
            UpdateModel();
        }

        public ViewModel Model
        {
            get { return (ViewModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public void UpdateModel()
        {
            // With no parent or no model type, Model is cleared.
            if (ParentModel != null && ModelType != null)
            {
                string name = ModelType.Name;

                if (!ParentModel.SubModels.Contains(name))
                {
                    // ModelType needs a constructor taking the parent's Container, the parent and
                    // the name; the new sub-model is added to the parent before it is exposed
                    // through Model.
                    SubModel subModel = Activator.CreateInstance(ModelType, ParentModel.Container, ParentModel, name) as SubModel;
                    ParentModel.SubModels.Add(subModel);
                    Model = subModel;
                }
                else
                    Model = ParentModel.SubModels[name];
            }
            else
                Model = null;
        }
    }

    public abstract class SubModelSource<T> : SubModelSource
    {
        public override Type ModelType
        {
            get { return typeof(T); }
        }
    }
}
