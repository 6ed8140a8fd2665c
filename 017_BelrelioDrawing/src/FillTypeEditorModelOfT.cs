/*
 * Generic editor model base that is active while the service's fill is an instance of T, and
 * writes fills of type T to the service.
 */
namespace Belrelio.Drawing
{
    public abstract class FillTypeEditorModelOfT<T> : FillTypeEditorModel where T:FillPattern
    {
        public FillTypeEditorModelOfT(Belrelio.IContainer container, FillEditorService service) : base(container, service)
        {
        }

        public T Fill
        {
            set { Service.Fill = value; }
        }

        public override bool IsFillType { get{
                return this.Service.Fill is T;
            }

            set{
                // Only true on an inactive model calls SetFillType; false does nothing.
                if(value && !IsFillType) { this.SetFillType(); }
            }
        }
    }
}
