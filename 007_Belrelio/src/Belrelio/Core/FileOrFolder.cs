/*
 * Holds one directory-listing row: its name and whether it is a folder, with ".." stored as a
 * folder.
 */
namespace Belrelio.Core
{
    public class FileOrFolder
    {
        public FileOrFolder(string name, bool isFolder = false)
        {
            Name = name;
            IsFolder = isFolder;
        }

        public string Name { get; private set; }
        public bool IsFolder { get; private set; }
    }
}
