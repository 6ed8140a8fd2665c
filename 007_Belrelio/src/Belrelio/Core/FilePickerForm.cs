/*
 * A child form that browses folders through a FileAdapter and picks a file to open or a name to
 * save as. OpenForSave is fixed at construction and chooses the mode. In open mode, FileExtensions
 * filters the listing directly. In save mode, the listing is narrowed to the single current
 * Extension and chosen names get that extension. Entering a folder pushes the list's scroll
 * position onto a stack, and back or ".." pops it. A file click or Save goes through
 * CheckOverride, which fills FileName and FullFileName, asks before overwriting in save mode, then
 * calls Ok.
 */
using System;
using Android.Widget;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using Android.OS;
using Android.App;
using Android.Graphics;

namespace Belrelio.Core
{
    public class FilePickerForm: ChildForm
    {
        /// <summary>
        /// Receives listing errors only from an adapter assigned through the FileAdapter property,
        /// which installs the forwarding delegate.
        /// </summary>
        public Action<Exception> Error;
        
        FileAdapter fileAdapter;
        string[] fileExtensions;
        /// <summary>
        /// Scroll position kept across navigation and across instance-state save and restore.
        /// </summary>
        int firstVisiblePosition;
        string fileName="";
        string fullFileName="";
        string extension="";
        
        public FilePickerForm(Form parent, bool openForSave) : base(parent)
        {
            this.OpenForSave=openForSave;
            
            // The extensions list passed here is empty, so files appear only after
            // FileExtensions or Extension is set.
            this.fileAdapter = new FileAdapter("/", new List<string>());
            ActionBarVisible = true;
            ShowBackButton = true;
            // Raised so bindings pick up the mode that was just set.
            RaisePropertyChanged("OpenForSave");
        }

        /// <summary>
        /// Starts in homeFolder.
        /// </summary>
        public FilePickerForm(Form parent, string homeFolder, bool openForSave) : this(parent, openForSave)
        {
            // Forwards to the adapter, which trims the path and relists it.
            Path = homeFolder;
        }
        public LocalizationService LS
        {
            get
            {
                return LocalizationService.Current;
            }
        }
        
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                // SaveEnabled is raised too, because it depends on FileName's length.
                if(fileName!=value)
                {
                    fileName=value;
                    RaisePropertyChanged("SaveEnabled");
                    RaisePropertyChanged("FileName");
                }
            }
        }
        
        public string FullFileName
        {
            get
            {
                return fullFileName;
            }
            set
            {
                if(fullFileName!=value)
                {
                    fullFileName=value;
                    RaisePropertyChanged("FullFileName");
                }
            }
        }
        
        public bool OpenForSave
        {
            get;
            private set;
        }
        
        /// <summary>
        /// One entry per folder entered, so going back restores each parent's scroll position.
        /// </summary>
        Stack<int> positions = new Stack<int>();
        
        protected override int GetActionBarContentResourceId()
        {
            return Resource.Layout.FilePickerActionBar;
        }
        
        public FileAdapter FileAdapter 
        {
            get { return fileAdapter; }
            set 
            {
                // Reference comparison; a new adapter gets its Error forwarded to this form's
                // Error.
                if(!object.ReferenceEquals(fileAdapter, value))
                {
                    fileAdapter=value;
                    if(fileAdapter != null)
                        this.FileAdapter.Error = delegate(Exception ex)
                        {
                            if(this.Error!=null)
                                this.Error(ex);
                        };
                    RaisePropertyChanged("FileAdapter");
                }
            }
        }
        
        
        public string Path 
        {
            get
            {
                return fileAdapter.Path;
            }
            set
            {
                fileAdapter.Path = value;
            }
        }
        
        public string[] FileExtensions 
        {
            get 
            { 
                return fileExtensions; 
            }
            set 
            {
                // In save mode, only the first extension is applied, through Extension. In open
                // mode, the whole array filters the listing.
                if(fileExtensions!=value) 
                {
                    fileExtensions=value;
                    RaisePropertyChanged("FileExtensions");
                    if(OpenForSave)
                    {
                        if(FileExtensions!=null && FileExtensions.Length>0)
                            Extension=FileExtensions[0];
                    }
                    else
                        fileAdapter.FileExtensions=FileExtensions;
                }
            }
        }
        
        public string Extension 
        {
            get
            {
                return extension;
            }
            set
            {
                // The field is assigned before FileExtensions may be set below. When that setter
                // assigns Extension back, it sees an equal value and stops. For example, Extension
                // "csv" with no extensions sets FileExtensions to {"csv"}, and the listing then
                // shows only *.csv.
                if(extension!=value)
                {
                    extension=value;
                    if(OpenForSave)
                    {
                        if(FileExtensions==null || FileExtensions.Length==0)
                            FileExtensions=new string[] {extension};
                        fileAdapter.FileExtensions=new string[] {extension};
                    }
                    
                    RaisePropertyChanged("Extension");
                }
            }
        }
        
        
        public IBindingConverter GetStringListConverter()
        {
            return new SimpleListAdapterConverter<string>(null)
            {
                TextColor = Android.Graphics.Color.White,
                TextSize = AndroidConvert.Dp(20)
            };
        }
        
        protected override int GetFormLayoutResourceId()
        {
            return Resource.Layout.FilePickerForm;
        }

        public override void OnActivityCreate(Bundle savedInstanceState)
        {
            base.OnActivityCreate (savedInstanceState);
        }
        
        
        public bool SaveEnabled 
        {
            get
            {
                // True only in save mode with a non-empty file name.
                return OpenForSave && FileName.Length>0;
            }
        }
        
        public void Save()
        {
            var listView=Activity.FindViewById<BListView>(Resource.Id.FileList);
            
            listView.RequestFocus();
            
            
            
            // Not awaited, so Save returns as soon as the overwrite dialog or Ok has started.
            CheckOverride(this.FileName);
            
        }
        public void ItemClick()
        {
            var listView=Activity.FindViewById<BListView>(Resource.Id.FileList);

            var file = (FileOrFolder)listView.SelectedElement;
            if(file!=null)
            {
                if (file.IsFolder)
                {
                    // ".." at the root "/" is ignored; elsewhere it is handled by NavigateBack so
                    // the stack is popped.
                    if(file.Name != "..")
                    {
                        // The current scroll position is saved before the listing changes.
                        positions.Push(listView.FirstVisiblePosition);
                    
                        this.FileAdapter.Navigate(file.Name);
                        firstVisiblePosition=0;
                        listView.SetSelection(firstVisiblePosition);
                        Path=this.FileAdapter.Path;
                    }
                    else if (this.FileAdapter.Path != "/")
                    {
                        NavigateBack();
                    }
                }
                else
                {
                    CheckOverride(file.Name);
                }
            }
        }
        
        /// <summary>
        /// In save mode, the extension is replaced with Extension: clicking "report.txt" while
        /// Extension is "csv" gives FileName "report" and FullFileName Path/report.csv. In open
        /// mode, FileName is just the name, "report.txt". Only save mode asks about an existing
        /// file. Any answer other than Yes leaves the form open without calling Ok.
        /// </summary>
        async Task CheckOverride(string fileName)
        {
            if(OpenForSave)
            {
                fileName=System.IO.Path.GetFileNameWithoutExtension(fileName);
                FileName=fileName;
                fileName=fileName + "."  + Extension;
            }
            else
                FileName=System.IO.Path.GetFileName(fileName);
                
                
            FullFileName=System.IO.Path.Combine(this.FileAdapter.Path, fileName);
            var result = DialogButtons.Yes;
            
            if(File.Exists(FullFileName))
            {
                if(OpenForSave)
                {
                    result=await (new CustomDialog(this, Title, string.Format(LocalizationService.Current["FilePicker_Exist"],FileName), DialogButtons.YesNoCancel) ).Show();
                }
            }
            if(result==DialogButtons.Yes)
                await Ok();
        }
        
        /// <summary>
        /// Goes to the parent folder and restores its scroll position, or the top if the stack is
        /// empty.
        /// </summary>
        void NavigateBack()
        {
            var listView=Activity.FindViewById<BListView>(Resource.Id.FileList);
            this.FileAdapter.Navigate("..");
            if (this.positions.Count > 0)
                firstVisiblePosition = this.positions.Pop();
            else
                firstVisiblePosition=0;
            listView.SetSelection(firstVisiblePosition);
            Path=this.FileAdapter.Path;
        }

        public override async Task OnActivityBackPressed()
        {
            // Back climbs a folder while entered folders remain and the path is not the root;
            // otherwise the base form handles it.
            if (positions.Count > 0 && this.FileAdapter.Path != "/")
            {
                NavigateBack();
            }
            else
            {
                
                await base.OnActivityBackPressed();
            }
        }

        public override void OnActivitySaveInstanceState(Bundle outState)
        {
            base.OnActivitySaveInstanceState(outState);
            var listView=Activity.FindViewById<BListView>(Resource.Id.FileList);
            // The position is stored in the field, not in the Bundle, and restored from the field
            // below.
            firstVisiblePosition = listView.FirstVisiblePosition;
        }

        public override void OnActivityRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnActivityRestoreInstanceState(savedInstanceState);
            var listView=Activity.FindViewById<BListView>(Resource.Id.FileList);
            listView.SetSelection(firstVisiblePosition);
        }
    }
}
