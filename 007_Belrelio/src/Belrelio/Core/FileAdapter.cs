/*
 * FileAdapter lists one directory. Setting Path or FileExtensions re-reads the file system through
 * UpdateFiles, which gathers subfolders and then files per extension. It adds ".." below the root,
 * sorts everything by name and assigns the result to List. GetView picks each row's icon from a
 * static dictionary that every instance shares, keyed by marker names or by file extension.
 * Navigate moves Path down into a folder or up to its parent. The rest of the file holds typed
 * adapters and views that turn items into row text, and an enum binding converter.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Android.Views;
using System.IO;

namespace Belrelio.Core
{
    public class FileAdapter: ListAdapter
    {
        const string FileIconName="/File";
        const string FolderIconName="/Folder";
        
        /// <summary>
        /// Static and shared by every FileAdapter, so changing a default icon on one adapter
        /// changes it on all of them. Extension keys are added without the dot, for example "pdf".
        /// The marker keys start with '/', which a file name cannot contain, so they never clash
        /// with an extension.
        /// </summary>
        static Dictionary<string,int> icons;
        
        static FileAdapter()
        {
            icons=new Dictionary<string, int>();
            icons.Add(FileIconName, Resource.Drawable.File);
            icons.Add(FolderIconName, Resource.Drawable.Folder);
        }
        
        string path = "/";
        string[] fileExtension = new string[0];
        /// <summary>
        /// The fileExtensions argument is copied into FileExtensions, which lists the directory.
        /// </summary>
        public FileAdapter(string path, List<string> fileExtensions)
            : base(null)
        {
            // The field is set directly, so the Path setter's trimming and listing do not run
            // here. The FileExtensions assignment below does the first listing.
            this.path = path;
            // This assignment triggers a listing, because the value is a new array instance.
            this.FileExtensions = fileExtensions.ToArray();
        }
        
        public static Dictionary<string, int> Icons 
        { 
            get{ return icons; } 
        }
        
        public int DefaultFileIconId 
        {
            get 
            {
                return Icons[FileIconName];
            }
            set 
            {
                Icons[FileIconName] = value;
                // Invalidated so rows already shown redraw with the new icon.
                NotifyDataSetInvalidated();
            }
        }
        
        public int DefaultFolderIconId 
        {
            get 
            {
                return Icons[FolderIconName];
            }
            set 
            {
                Icons[FolderIconName] = value;
                NotifyDataSetInvalidated();
            }
        }
        
        
        
        /// <summary>
        /// Folders come first, then one search per extension, for example "*.txt" and then "*.pdf".
        /// If an Error handler is set, a failing read is reported to it and the listing keeps
        /// whatever was gathered; otherwise the exception propagates out of the property setter
        /// that triggered the listing.
        /// </summary>
        void UpdateFiles()
        {
            List<FileOrFolder> result = new List<FileOrFolder>();
            try
            {
                var folders = Directory.GetDirectories(Path).Select(n=> new FileOrFolder(new DirectoryInfo(n).Name, true));
                result.AddRange(folders);

            }
            catch(Exception ex)
            {
                if(Error!=null)
                    Error(ex);
                else
                    throw ex;
                
            }
            
            foreach(var ext in FileExtensions)
            {
                try
                {
                    var files = Directory.GetFiles(Path, "*." + ext).Select(n => new FileOrFolder(System.IO.Path.GetFileName(n), false));
                    result.AddRange(files);
                }
                catch(Exception ex)
                {
                    if(Error!=null)
                        Error(ex);
                    else
                        throw ex;
                }
            }
            
            // GetPathRoot("/") is "/", so the root gets no ".." entry, while "/sdcard" does.
            if (System.IO.Path.GetPathRoot(Path) != Path)
                result.Add(new FileOrFolder("..", true));
            
            // Folders and files are interleaved by name rather than grouped.
            result.Sort(new Comparison<FileOrFolder>((x, y) => { return x.Name.CompareTo(y.Name); }));
            
            // The list is always a new instance, so the List setter always notifies the view.
            List=result;
        }
        
        public Action<Exception> Error {get;set;}
        
        public string Path 
        {
            get {
                return path;
            }
            set 
            {
                // The comparison uses the raw value before trimming. "/sdcard/" becomes "/sdcard",
                // and "/" trims to "" and is restored to "/".
                if(path!=value) 
                {
                    path = value.TrimEnd('/');
                    if (path == "")
                        path = "/";
                    UpdateFiles();
                }
            }
        }
        
        public string[] FileExtensions
        {
            get
            {
                return fileExtension;
            }
            set
            {
                // This is a reference comparison, so assigning a new array with the same contents
                // still relists.
                if (fileExtension != value)
                {
                    fileExtension = value;
                    UpdateFiles();
                }
            }
        }
        
        /// <summary>
        /// A folder gets the folder icon. A file with a dot is looked up by the text after its last
        /// dot, so "a.tar.gz" uses key "gz". The lookup is case-sensitive. Anything unmatched gets
        /// the default file icon.
        /// </summary>
        int GetIcon(FileOrFolder file)
        {
            if (file.IsFolder)
                return DefaultFolderIconId;
            else
            if (file.Name.Contains("."))
            {
                string ext = file.Name.Substring(file.Name.LastIndexOf('.') + 1);
                if (Icons.ContainsKey(ext))
                    return Icons[ext];
            }
            return DefaultFileIconId;
        }

        /// <summary>
        /// A recycled convertView is assumed to be a FileItemView created here.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = new FileItemView(parent.Context, null);
            }
            var view = (FileItemView)convertView;
            view.Value = (FileOrFolder)this[position];
            view.IconId = GetIcon(view.Value);
            return convertView;
        }
        
        /// <summary>
        /// ".." goes to the parent through GetDirectoryName, so "/sdcard/Docs" becomes "/sdcard".
        /// Any other name is combined onto the current path. Either way the Path setter relists.
        /// </summary>
        public void Navigate(string folder)
        {
            if (folder == "..")
            {
                Path = System.IO.Path.GetDirectoryName(Path);
            }
            else
            {
                Path = System.IO.Path.Combine(Path, folder);
            }
        }

    }
    
    public class ObservableListdapter<T>: ObservableListAdapter
    {
        /// <summary>
        /// A null viewAction falls back to the item's ToString.
        /// </summary>
        public ObservableListdapter(IList<T> list, Func<T, string> viewAction) : base((System.Collections.IList)list)
        {
            TextSize = AndroidConvert.Dp(20);
            ViewAction = viewAction; 
            if (ViewAction == null)
                ViewAction = delegate(T o) { return o.ToString(); };
        }
        
        public ObservableListdapter(IList<T> list) :
            this(list, delegate(T o) { return o.ToString(); })
        {
        
        }
        
        public Func<T, string> ViewAction {get; private set; }
        
        public int TextSize {get;set;}
        
        /// <summary>
        /// Hides the base object indexer; the cast throws if the stored item is not a T.
        /// </summary>
        public new T this [int position]
        {
            get { return (T)base[position]; }
        }
        
        /// <summary>
        /// New rows are centered vertically with 10dp padding on every side but the right; recycled
        /// rows only get new text.
        /// </summary>
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = new TextView(parent.Context);
                (convertView as TextView).Gravity = Android.Views.GravityFlags.CenterVertical;
                convertView.SetPadding(AndroidConvert.Dp(10), AndroidConvert.Dp(10), 0, AndroidConvert.Dp(10));
               
            }
            (convertView as TextView).Text = ViewAction(this[position]);
            return convertView;
        }
        
    }
    
    public class ObservableListAdapter<TItem, TView> : ObservableListAdapter where TView: View, IItemView<TItem>
    {
        public ObservableListAdapter(IList<TItem> list)
            : base((System.Collections.IList)list)
        {
        }

        /// <summary>
        /// The view is created only when none is recycled; its Value is set before SetupView runs.
        /// </summary>
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = CreateView(parent.Context, position);
            }
            ((TView)convertView).Value = (TItem)this[position];
            SetupView((TView)convertView, position);
            return convertView;
        }

        /// <summary>
        /// By default TView must have a public (Context, IAttributeSet) constructor, or
        /// CreateInstance throws.
        /// </summary>
        protected virtual TView CreateView(Context context, int pos)
        {
            return (TView)Activator.CreateInstance(typeof(TView), context, null);
        }

        /// <summary>
        /// Called for each row once its Value is set.
        /// </summary>
        public virtual void SetupView(TView view, int pos)
        {
        }
    }
    
    // Creating typed BTextView
    public class BTextView<T>: BTextView, IItemView<T>
    {
        /// <summary>
        /// GetConvertor is called on every Value assignment, so it must be set before Value is.
        /// </summary>
        public BTextView(Context context, Func<T,string> getConvertor) : base(context, null)
        {
            GetConvertor=getConvertor;
        }
        
        public Func<T,string> GetConvertor {get; set; }
        
        T item;
        public T Value {
            get{ return item; }
            set  
            {
                item = value;
                Text = GetConvertor(item);
            }
        }
    }
    
    public class EnumConverter<TEnum>: IBindingConverter
    {
        /// <summary>
        /// Returns a bool telling whether the model value's name equals action. For example,
        /// Mode.Fast with action "Fast" gives true.
        /// </summary>
        public object FromModel(object type, string action)
        {
            return ((TEnum)type).ToString() == action;
        }

        public object ToModel(object type, string action)
        {
            // Parses action as a member name, case-sensitive; an unknown name throws
            // ArgumentException.
            return (TEnum)Enum.Parse(typeof(TEnum), action);
        }
    }
}
