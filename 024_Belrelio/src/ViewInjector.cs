/*
 * Creates a view's model through its IContainer constructor and wires it to the view's model
 * source. Steps run in order: create, apply the optional link, assign to the source, then Init.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Linq.Expressions;
using System.Linq;

namespace Belrelio
{
    public static class ViewInjector
    {
        public static NavigationModel InjectModel(IContainer container, FrameworkElement control, ModelLink link = null)
        {
            var modelSource = control as IModelSource;

            if (modelSource == null)
                modelSource = control.Resources["ModelSource"] as IModelSource;

            // create model
            var model = CreateModel(container, modelSource.ModelType);
            
            // init from link            
            if (link != null)
                model.Navigate(link);

            // assign model to the model source
            modelSource.Model = model;

            // init model
            model.Init();

            return model;
        }

        public static NavigationModel CreateModel(IContainer container, Type modelType)
        {            
            // If the type has no public (IContainer) constructor this is null, and Expression.New
            // then throws.
            var constructor = modelType.GetConstructor(new Type[] { typeof(IContainer) });

            var newExpr =
                System.Linq.Expressions.Expression.New(constructor, System.Linq.Expressions.Expression.Constant(container));                


            var lambda =
                System.Linq.Expressions.Expression.Lambda<Func<object>>(newExpr);

            // Each call compiles a new expression tree.
            return lambda.Compile().Invoke() as NavigationModel;
        }
    }
}
