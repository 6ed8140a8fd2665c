namespace Belrelio
{
    /// <summary>
    /// A view model that belongs to a parent model (a designer or a document model) and reads
    /// the parent's state through ParentModel.
    /// </summary>
    public abstract class ChildViewModel<TParentModel> : ViewModel where TParentModel : ViewModel
    {
        protected ChildViewModel(IContainer container, TParentModel parentModel)
            : base(container)
        {
            ParentModel = parentModel;
        }

        public TParentModel ParentModel { get; private set; }
    }
}
