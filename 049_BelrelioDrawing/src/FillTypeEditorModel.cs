/*
 * Base of the per-type editor models kept by the fill editor service. The service calls Update
 * after each change; it always re-raises IsFillType, and Color and Fill only for the editor whose
 * type is active.
 */
namespace Belrelio.Drawing
{
    public abstract class FillTypeEditorModel : ViewModel
    {
        public FillTypeEditorModel(IContainer container, FillEditorService service)
            : base(container)
        {
            Service = service;
        }

        public FillEditorService Service { get; }

        /// <summary>
        /// Обновить.
        /// </summary>
        public void Update()
        {
            // IsFillType is raised even when it is false, so an editor that has just stopped
            // matching updates its bindings.
            RaisePropertyChanged(nameof(IsFillType));

            if (IsFillType)
            {
                UpdateCore();
            }
        }

        /// <summary>
        /// Обновить.
        /// </summary>
        public virtual void UpdateCore()
        {
            RaisePropertyChanged(nameof(Color));
            // Fill is named as a string because the property is declared only in the generic
            // subclass.
            RaisePropertyChanged("Fill");
        }

        public abstract bool IsFillType { get; set; }

        /// <summary>
        /// Converts the service's current fill to this editor's type; the service does this through
        /// IsFillType when the editor is made active.
        /// </summary>
        public abstract void SetFillType();

        public abstract Color Color { get; set; }

        public abstract string IconGlyph { get; }

        public virtual bool IsGradient => false;

        public virtual bool HasColor => true;
    }
}
