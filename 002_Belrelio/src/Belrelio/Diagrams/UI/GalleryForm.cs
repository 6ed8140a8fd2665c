/*
 * Shows the template gallery built from IGalleryService groups, with entries for recent files and
 * the open-file dialog. The owner supplies delegates that open a file, a template or a document,
 * and each successful open closes the gallery with Ok. Two flags drop a repeat request while an
 * earlier open of the same kind is still being awaited. Cancel sets DesignerForm.CloseGallery
 * before closing.
 */
using System;
using System.Threading.Tasks;
using Belrelio.Core;
using Belrelio.Drawing.UI;
using Android.OS;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.UI
{
	public class GalleryForm : ChildForm
	{
		/// <summary>
		/// The owner must set these delegates before the user can pick anything; each one is
		/// awaited inside ExecuteAsync1 with a wait message.
		/// </summary>
		public Func<string, Task> OpenFile;
		public Func<string, string, Task> OpenTemplateFile;
		public Func<string, Document, Task> OpenDocument;

		/// <summary>
		/// Each flag is set before the awaited open and cleared after it, so a second tap during a
		/// slow load is ignored.
		/// </summary>
		bool inOpenDocument = false;
		bool inOpenTemplate = false;

		public GalleryForm(Form parent, DesignerModel designerModel)
			: base(parent)
		{
			ActionBarVisible = true;
			ShowBackButton = false;
			Title = LocalizationService.Current["Gallery_Gallery"];
			DesignerModel = designerModel;
			Groups = designerModel.Container.Resolve<IGalleryService>().GetGroups();
		}

		protected override int GetFormLayoutResourceId()
		{
			return Resource.Layout.GalleryForm;
		}

		public System.Collections.Generic.List<GalleryGroup> Groups { get; private set; }
		public DesignerModel DesignerModel { get; private set; }

		public async Task ShowRecentFiles()
		{
			RecentForm rf = new RecentForm(this, DesignerModel);
			await rf.ShowModal();
			rf.Dispose();
		}

		/// <summary>
		/// Returns true only when the parent DesignerForm's dialog opened a diagram, and in that
		/// case it also closes the gallery.
		/// </summary>
		public async Task<bool> OpenDiagramDialogAsync()
		{
			if (await ((DesignerForm)Parent).OpenDiagramDialogAsync())
			{
				await Ok();
				return true;
			}
			return false;
		}

		public async Task OpenRecentFile(string recentFile)
		{
			await ExecuteAsync1<string>(DesignerModel.LS["Misc_PleaseWait"], OpenFile, recentFile);
			await Ok();
		}

		public async Task OpenFileForm()
		{
			if (await OpenDiagramDialogAsync())
			{
				await Ok();
			}
		}

		public override void OnActivityCreate(Bundle savedInstanceState)
		{
			base.OnActivityCreate(savedInstanceState);

			// Raises a change for RecentFiles so bound views reload the recent list when the
			// activity is created.
			RaisePropertyChanged("RecentFiles");

			// The handlers are attached here rather than in the constructor because galleryView
			// looks up the activity's view, which exists only after the base call.
			galleryView.OpenFile = async (string title, string fileName) =>
			{
				await OpenTemplateFileInt(title, fileName);
			};
			galleryView.OpenDocument = async (string title, Document document) =>
			{
				await OpenDocumentInt(title, document);
			};
		}

		private async Task OpenDocumentInt(string title, Document document)
		{
			if (!inOpenDocument)
			{
				inOpenDocument = true;
				await ExecuteAsync1<string, Document>(DesignerModel.LS["Misc_PleaseWait"], OpenDocumentIntAsync, title, document);
				inOpenDocument = false;
			}
		}

		private async Task OpenDocumentIntAsync(string title, Document document)
		{
			await OpenDocument(title, document);
			await Ok();
		}

		private async Task OpenTemplateFileInt(string title, string fileName)
		{
			if (!inOpenTemplate)
			{
				inOpenTemplate = true;
				await ExecuteAsync1<string, string>(DesignerModel.LS["Misc_PleaseWait"], OpenTemplateFileIntAsync, title, fileName);
				inOpenTemplate = false;
			}
		}

		private async Task OpenTemplateFileIntAsync(string title, string fileName)
		{
			await OpenTemplateFile(title, fileName);
			await Ok();
		}

		public override async Task Cancel()
		{
			DesignerForm.CloseGallery = true;
			await base.Cancel();
		}
   

		/// <summary>
		/// Each read calls FindViewById again, so this gives a valid view only once the layout has
		/// been inflated.
		/// </summary>
		Android.Widget.GalleryView galleryView
		{
			get
			{
				return Activity.FindViewById<Android.Widget.GalleryView>(Resource.Id.GalleryView);
			}
		}
	}
}
