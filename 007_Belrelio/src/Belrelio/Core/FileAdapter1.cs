/*
 * Lists the folders in one directory, plus its files whose extensions are in FileExtensions,
 * sorted by name, as rows of an Android list. Setting Path or FileExtensions, or calling Navigate,
 * rebuilds the rows through UpdateFiles. Row icons come from a static dictionary that all adapters
 * share, holding two default entries plus any extension keys callers add. Directory errors go to
 * the Error callback when one is set and are rethrown otherwise.
 */
using Android.Content;
using Android.Widget;
using Android.Views;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using Android.Runtime;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Content.Res;
using Android.Database;
using Android.Media;
using Android.Util;

namespace Belrelio.Core{

    public class FileAdapter1: ListAdapter{
        string path = "/";
        string[] fileExtension = new string[0];
        /// <summary>
        /// The leading slash keeps these keys apart from extension keys, because the text after the
        /// last dot of a file name never holds a slash.
        /// </summary>
        const string FileIconName = "/File";
        const string FolderIconName = "/Folder";
        /// <summary>
        /// Static, so setting DefaultFileIconId or DefaultFolderIconId on one adapter changes the
        /// icons of every adapter.
        /// </summary>
        static Dictionary<string, int> icons ;
        public static Dictionary<string, int> Icons {
            get{
                return icons;
            }
        }

        static FileAdapter1()
        {
            icons=new Dictionary<string, int>();
            icons.Add(FileIconName, Resource.Drawable.File);
            icons.Add(FolderIconName, Resource.Drawable.Folder);
        }
        public FileAdapter1(string path, List<string> fileExtensions) : base((System.Collections.IList)null)
        {
            this.path = path;
            // A null list keeps the empty array, so only folders, and "..", are listed.
            this.fileExtension = fileExtensions != null ? fileExtensions.ToArray() : fileExtension;
            // This runs before Error can be assigned, so failures while constructing are thrown to
            // the caller.
            UpdateFiles();
        }

        public int DefaultFileIconId
        {
            get
            {
                return icons[FileIconName];            
            }
            set
            {
                icons[FileIconName] = value;
                NotifyDataSetInvalidated();
            }
        }
        public int DefaultFolderIconId
        {
            get
            {
                return icons[FolderIconName];
            }
            set
            {
                icons[FolderIconName] = value;
                NotifyDataSetInvalidated();
            }
        }

        void UpdateFiles()
        {
            var files = new List<FileOrFolder>();
            try
            {
                // Only the last path segment is kept, so rows hold names rather than full paths.
                var folders = Directory.GetDirectories(Path).Select(n => new FileOrFolder(new DirectoryInfo(n).Name, true));
                files.AddRange(folders);
            }
            catch(Exception ex) {
                if(Error != null)
                {
                    Error(ex);
                }
                else
                {
                    throw ex;
                }
            }

			// Each extension is queried separately with a "*.ext" pattern, so an extension listed
			// twice adds its files twice.
			foreach (var ext in FileExtensions)
            {
                try
                {
                    var all = Directory.GetFiles(Path, "*." + ext).Select(n => new FileOrFolder(System.IO.Path.GetFileName(n), false));
                    files.AddRange(all);
                }
                catch (Exception ex) {
                    if (Error != null)
                    {
                        Error(ex);
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
            // Adds a parent entry unless the path is the root: "/sdcard" has root "/" and gets
            // "..", while "/" gets none.
            if(System.IO.Path.GetPathRoot(Path)!= Path)
            {
                files.Add(new FileOrFolder( "..", true));
            }
            // Folders and files are mixed in one name order, and ".." sorts among them.
            files.Sort((x, y) => string.Compare(x.Name, y.Name));
            List = files;
        }

        public Action<Exception> Error { get; set; }
        public string Path {
            get{
                return path;
            }
            set {
                if(path!= value)
                {
                    // A trailing slash is trimmed, so "/sdcard/" becomes "/sdcard", and "/" trims
                    // to "", which is restored to "/". The comparison runs before trimming, so
                    // "/a/" still reloads when the path is "/a".
                    path = value.TrimEnd('/');
                    if(path=="")
                    {
                        path = "/";
                    }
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
            set {
                // Compares array references, so changing the contents of the current array does
                // not trigger a reload.
                if (fileExtension!= value)
                {
                    fileExtension = value;
                    UpdateFiles();
                }
            }
        }

        int GetIcon(FileOrFolder file)
        {
            if (file.IsFolder)
            {
                return DefaultFolderIconId;
            }

            if (file.Name.Contains("."))
            {
                // For "song.mp3" this gives "mp3". The lookup is case-sensitive, and names with no
                // matching key fall back to the default file icon.
                var ext = file.Name.Substring(file.Name.LastIndexOf('.') + 1);
                if (Icons.ContainsKey(ext))
                {
                    return Icons[ext];
                }
            }
            return DefaultFileIconId;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // Recycled rows are reused, and only their value and icon are reset.
                convertView = new FileItemView(parent.Context, null);
            }
            FileItemView item = (FileItemView)convertView;
            item.Value = (FileOrFolder) this[position];
            item.IconId = GetIcon(item.Value);
            return convertView;
        }

        public void Navigate(string folder)
        {
            if (folder == "..")
            {
                // For "/a/b" this gives "/a", and for "/sdcard" it gives "/".
                Path = System.IO.Path.GetDirectoryName(Path);
            }
            else
            {
                Path = System.IO.Path.Combine(Path, folder);
            }
        }
    }
}
