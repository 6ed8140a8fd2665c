/*
 * Extension methods that read the "ModelSource" entry from an element's own Resources.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrelio
{
    public static class ModelHelper
    {
        public static TModelSource GetModelSource<TModelSource>(this FrameworkElement control)
            where TModelSource:class, IModelSource
        {
            return control.Resources["ModelSource"] as TModelSource;
        }

        public static TModel GetModel<TModel>(this FrameworkElement control)
            where TModel:ViewModel
        {
            // If the entry is not an IModelSource, source is null and the next line throws;
            // GetModelSource instead returns null.
            var source = control.Resources["ModelSource"] as IModelSource;

            return source.Model as TModel;
        }

    }
}
