/*
 * Saves one SessionInfo with DataContractSerializer to session.bin in a folder under the user's
 * profile and reads it back; GetData needs an earlier SetData, since only SetData creates the
 * folder and the file.
 */
using ServiceReference;
using System;
using System.IO;

namespace Belrelio.Drawing
{
    public class SessionDataStore : AppDataStore<SessionInfo>
    {
        public SessionDataStore(string applicationFolder)
        {
            ApplicationFolder = applicationFolder;
        }
        public string ApplicationFolder
        {
            get;
        }
        public override SessionInfo GetData(AppDataKey<SessionInfo> key)
        {
            var ser = new System.Runtime.Serialization.DataContractSerializer(typeof(SessionInfo));
            // The key is unused; an ApplicationFolder of "Belrelio" gives
            // <profile>\Belrelio\session.bin, and FileMode.Open throws if that file is absent.
            var loc = Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),ApplicationFolder+"\\session.bin");
            using (var file=new FileStream(loc, FileMode.Open, FileAccess.Read))
            {
                return ser.ReadObject(file) as SessionInfo;
            }
        }
        public override void SetData(AppDataKey<SessionInfo> key, SessionInfo session)
        {
            var ser = new System.Runtime.Serialization.DataContractSerializer(typeof(SessionInfo));
            var loc= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),ApplicationFolder);
            // FileStream does not create missing directories, so the folder is made first.
            if (!System.IO.Directory.Exists(loc))
                System.IO.Directory.CreateDirectory(loc);
            // FileMode.Create overwrites any earlier session.
            using (var file = new FileStream(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),ApplicationFolder+ "\\session.bin"), FileMode.Create, FileAccess.Write))
            {
                ser.WriteObject(file, session);
            }
        }
    }
}
