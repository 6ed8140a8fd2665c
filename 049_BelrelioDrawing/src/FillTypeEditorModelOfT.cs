/*
 * Generic base that ties an editor model to fill type T: the editor is active when the service's
 * cached fill is a T, and Fill reads and writes the service's fill as a T.
 */
namespace Belrelio.Drawing
{
    public abstract class FillTypeEditorModelOfT<T> : FillTypeEditorModel
        where T : FillPattern
    {
        public FillTypeEditorModelOfT(IContainer container, FillEditorService service) 
            : base(container, service)
        {
        }

        public T Fill
        {
            // Null when the service's fill is not a T, for example for a bitmap editor while a
            // gradient is active.
            get => Service.Fill as T;
            set => Service.Fill = value;
        }

        public override bool IsFillType
        {
            get => Service.Fill is T;
            set
            {
                // Setting false does nothing, and setting true converts only when the fill is not
                // already a T, so choosing the active type again keeps the existing fill.
                if (value && !IsFillType)
                {
                    SetFillType();
                }
            }
        }
    }
}
