using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Belrelio;
using Belrelio.Core;
using Android.Content;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Represents recent form
	/// </summary>
	public class RecentForm : ChildForm
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="Belrelio.Diagrams.UI.RecentForm"/> class.
		/// </summary>
		public RecentForm(Form parent, DesignerModel designerModel)
			: base(parent)
		{
			Title = LocalizationService.Current["Gallery_Recent"];
			DesignerModel = designerModel;
			ActionBarVisible = true;
			ShowBackButton = true;
		}

		/// <summary>
		/// Gets the layout resource identifier.
		/// </summary>
		protected override int GetFormLayoutResourceId()
		{
			return Resource.Layout.RecentForm;
		}

		#region Public methods

		/// <summary>
		/// Gets the designer model.
		/// </summary>
		/// <value>The model.</value>
        public DesignerModel DesignerModel { get; private set; }

		/// <summary>
		/// Gets the recent files.
		/// </summary>
		/// <value>The recent files.</value>
		public List<string> RecentFiles
		{
			get
			{
				if (Activity != null)
				{
					// This value is not used below.
					var AC = DesignerModel.Container.Resolve<IApplicationConstants>();
					// Restore preferences
						using (ISharedPreferences settings = Activity.GetSharedPreferences("GrapholiteDiagrams", FileCreationMode.Private))
					{

						string recent = settings.GetString("RecentFiles", "");
						if (recent != "")
						{
							// The recent files are stored as one comma-separated string, so a path
							// that contains a comma would be split in two.
							return recent.Split(',').ToList();
						}
						else
							return new List<string>();
					}
				}
				else
					return null;

			}
		}
		#endregion

		#region Bindings

		private class RecentAdapterConverter : IBindingConverter
		{
		    public object FromModel(object value, string action)
		    {
		        // A value that is not a List<string> reaches the adapter as null.
		        return new RecentFilesAdapter(value as List<string>);
		    }

		    public object ToModel(object value, string action)
		    {
		        // The binding is one-way: the model to the view only.
		        throw new NotImplementedException();
		    }
		}

		/// <summary>
		/// Gets the recent list adapter.
		/// </summary>
		public IBindingConverter GetRecentListAdapter()
		{
			return new RecentAdapterConverter ();
		}

		/// <summary>
		/// The _recent file.
		/// </summary>
		string recentFile;

		/// <summary>
		/// Gets or sets the recent file.
		/// </summary>
		/// <value>The recent file.</value>
		public string RecentFile {
			get { return recentFile; }
			set {
				if (recentFile != value) {
					recentFile = value;
					RaisePropertyChanged ("RecentFile");
				}
			}
		}
		#endregion
		public async Task OpenRecentFile()
		{
		    // The parent must be a GalleryForm. The form closes only after the file has been
		    // opened.
		    await (Parent as GalleryForm).OpenRecentFile(RecentFile);
		    await Ok();
        }

		#region Events

		/// <summary>
		/// Raises the activity create event.
		/// </summary>
		/// <param name="savedInstanceState">Saved instance state.</param>
		public override void OnActivityCreate (Android.OS.Bundle savedInstanceState)
		{
			base.OnActivityCreate (savedInstanceState);
			// The list binding is refreshed here because RecentFiles stays null until the activity
			// exists.
			RaisePropertyChanged("RecentFiles");
		}

		/// <summary>
		/// Cancel command.
		/// </summary>
		public override async Task Cancel ()
		{
			// The flag is set before the base cancel, so the designer can see that the gallery was
			// dismissed.
			DesignerForm.CloseGallery = true;
			await base.Cancel ();
		}

		#endregion
	}
}
