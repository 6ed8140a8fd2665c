/*
 * Hosts any ViewModel in a child form. It reads the optional Title, ShowBackButton and
 * ShowActionBar properties from the model by reflection. It loads the layout whose Resource.Layout
 * field has the same name as the model's type.
 */
using System;
using Belrelio;
using Belrelio.Core;
using System.Threading.Tasks;
using Android.Graphics;
using System.Reflection;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Represents a Form  that can be associated with ViewModel
	/// </summary>
	public class ModelForm : ChildForm
	{
		public ModelForm(Form parent, ViewModel model) : base(parent)
		{
			ActionBarVisible = true;
			Model = model;
			// A model without a Title property yields a null title through the null-conditional
			// call instead of throwing.
			Title = (string)Model.GetType().GetProperty("Title")?.GetValue(model);
			var property = ReflectionHelper.GetProperty (Model, "ShowBackButton");
			if (property!=null)
			{
				ShowBackButton = (bool)property.GetValue (model);
			}
			var actionBarProperty = ReflectionHelper.GetProperty (Model, "ShowActionBar");
			if (actionBarProperty!=null)
			{
				ActionBarVisible = (bool)actionBarProperty.GetValue (model);
			}
		}

		public ViewModel Model { get; private set; }

        #region Fingers
        /// <summary>
        /// Back pressed handler.
        /// </summary>
        public override async Task OnActivityBackPressed()
		{
			// When the model hides the back button, the back press is ignored and the form stays
			// open.
			if (ShowBackButton)
			{
				await base.OnActivityBackPressed();
			}
		}
		#endregion
		#region Layout
		/// <summary>
		/// Gets the form layout resource identifier.
		/// </summary>
		protected override  int GetFormLayoutResourceId ()
		{
			// For example, an UpgradeViewModel loads Resource.Layout.UpgradeViewModel; each model
			// type therefore needs a field of that exact name.
			return (int)typeof(Resource.Layout).GetField (Model.GetType().Name).GetValue(null);
		}
		#endregion
		public IBindingConverter GetNotConverter()
		{
			return new DesignerForm.NotConverter ();
		}
    }
}
