using System;
using System.Collections.Generic;

namespace Belrelio
{
    /// <summary>
    /// A view model made of child view models: GetChildModel creates a child of the asked type on
    /// first use, with this model's container and this model as its parent, and then returns the
    /// same instance.
    /// </summary>
    public abstract class CompositeViewModel : ViewModel
    {
        private readonly Dictionary<Type, ViewModel> childModels = new Dictionary<Type, ViewModel>();

        protected CompositeViewModel(IContainer container)
            : base(container)
        {
        }

        public T GetChildModel<T>() where T : ViewModel
        {
            ViewModel model;
            if (!childModels.TryGetValue(typeof(T), out model))
            {
                model = (ViewModel)Activator.CreateInstance(typeof(T), Container, this);
                childModels.Add(typeof(T), model);
            }
            return (T)model;
        }
    }
}
