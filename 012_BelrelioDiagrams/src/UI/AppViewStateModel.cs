/*
 * Gives the UI a DesignerModel and an AppViewState to bind to. Its commands hide the gallery, load
 * a start-cap or end-cap editor into the document's line-cap editor service, and open the about
 * dialog as a modal. Fill-picker requests go out through FillPickerRequested. ShowFillPicker first
 * points the fill editor service at the document's fill property and then raises the event.
 * ShowCurrentFillPicker raises only the event.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams.UI
{
    public sealed class AppViewStateModel : ViewModel, IFillPickerUI
    {
        public AppViewStateModel(IContainer container, DesignerModel model):base(container) 
        {
            Model = model;
        }

        public AppViewState State
        {
            get { return _state; }
            set
            {
                SetProperty(ref _state, value);
            }
        }

        /// <summary>
        /// State starts as a new instance, so CloseGallery works before anything is assigned.
        /// Assigning a new object replaces the whole set of flags at once.
        /// </summary>
        private AppViewState _state = new AppViewState();

        public DesignerModel Model { get; }

        [Command]
        public void CloseGallery()
        {
            State.IsGalleryVisible = false;
        }
        [Command]
        public void EditStartCap()
        {
            // Assigning Editor replaces whatever editor the service held before. The title is
            // looked up in LS under the key "Properties_StartCap".
            Model.DocumentModel.LineCapsEditorService.Editor = new LineCapEditor(Model.LS["Properties_StartCap"], Model.DocumentModel.StartCapProperty);
        }
        [Command]
        public void EditEndCap()
        {
            Model.DocumentModel.LineCapsEditorService.Editor = new LineCapEditor(Model.LS["Properties_EndCap"], Model.DocumentModel.EndCapProperty);
        }

        [Command]
        public void ShowAboutDialog()
        {
            // The navigation service is resolved from the container on each call instead of being
            // stored.
            Container.Resolve<IUINavigationService>().ShowModal(new AboutModel(Container));
        }
        public event EventHandler? FillPickerRequested;
        public void ShowFillPicker()
        {
            Model.DocumentModel.FillEditorService.ShowEditor(Model.DocumentModel.FillProperty);
            // The event fires only after ShowEditor has received the fill property, so handlers
            // see the prepared editor. With no subscribers, the null-conditional call does
            // nothing.
            FillPickerRequested?.Invoke(this, EventArgs.Empty);
        }
        public void ShowCurrentFillPicker()
        {
            // ShowEditor is skipped, so the picker shows whatever the fill editor service was last
            // given.
            FillPickerRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
