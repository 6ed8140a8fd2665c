/*
 * A view model with a name, plus a generic form that keeps a typed reference to the
 * NavigationModel that owns it. Its name is fixed at construction because the Name property has no
 * setter.
 */
using System.Windows;

namespace Belrelio
{
    public abstract class SubModel : ViewModel
    {
        public abstract string Name { get; }
        
        public SubModel(IContainer container) : base(container)            
        {
        }
    }

    public class SubModel<TParentModel> : SubModel
        where TParentModel: NavigationModel
    {
        string name;
        public SubModel(IContainer container,  TParentModel parentModel, string name)
            : base(container)
        {
            this.ParentModel = parentModel;
            this.name = name;
        }

        public TParentModel ParentModel { get; private set; }        
               
        public override string Name
        {
            get
            {
                return name;
            }
        }
    }
}
