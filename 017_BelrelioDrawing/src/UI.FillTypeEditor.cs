/*
 * Base view model for one fill type's editor. Subclasses report whether the current fill is of
 * their type and supply its color and icon. Update raises IsFillType and pushes Color and Fill
 * only on a match.
 */
namespace Belrelio.Drawing
{
	public abstract class FillTypeEditorModel: ViewModel
	{
		public FillTypeEditorModel (IContainer container, FillEditorService service): base (container)
		{
			Service = service;
		}

		public FillEditorService Service { get; }

		public void Update ()
		{
			RaisePropertyChanged ("IsFillType");
			if (IsFillType) {
				UpdateCore ();
			}
		}

		public abstract bool IsFillType { get; set; }

		public abstract void SetFillType ();

		public virtual void UpdateCore ()
		{
			RaisePropertyChanged ("Color");
			RaisePropertyChanged ("Fill");
		}

		public abstract Color Color { get; set; }

		public virtual bool IsGradient {
			get {
				return false;
			}
		}

		public virtual bool HasColor {
			get { return true; }
		}

		public abstract string IconGlyph { get; }
	}
}
