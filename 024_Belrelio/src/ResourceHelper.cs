using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Markup;

using System.Windows.Media.Effects;
using System.Windows.Resources;



#if WINDOWS_PHONE
using Microsoft.Xna.Framework.Media;
#endif

namespace Belrelio
{
    public class ResourceHelper
    {

        #region Stream
        public static Stream LoadStream(string assemblyName, string resourcePath)
        {
            StreamResourceInfo sri = Application.GetResourceStream(
                new Uri(string.Format( "/{0};component/{1}",assemblyName, resourcePath), UriKind.Relative)
                );
            return sri.Stream;
        }        
      

        public static Stream LoadStream(Assembly assembly, string resourcePath)
        {
            var assemblyName = new AssemblyName(assembly.FullName).Name;            
            return LoadStream(assemblyName, resourcePath);
        }

        public static Stream LoadStream(string resourcePath)
        {
            Assembly callingAssembly = Assembly.GetCallingAssembly();
            return LoadStream(callingAssembly, resourcePath);
        }
        #endregion

        #region File

        public static string LoadFile(string assemblyName, string resourcePath)
        {
            Stream stream = LoadStream(assemblyName, resourcePath);
            StreamReader streamReader = new StreamReader(stream);
            
            string content = streamReader.ReadToEnd();
            streamReader.Close();
            return content;
        }

        public static string LoadFile(Assembly assembly, string resourcePath)
        {
            var assemblyName = new AssemblyName(assembly.FullName).Name;
            return LoadFile(assemblyName, resourcePath);
        }
        public static string LoadFile(string resourcePath)
        {
            Assembly callingAssembly = Assembly.GetCallingAssembly();
            return LoadFile(callingAssembly, resourcePath);
        }
        #endregion

        #region Xaml
       
        public static T LoadXaml<T>(string assemblyName, string resourcePath)            
        {
            string xaml = null;
            using (StreamReader streamReader = new StreamReader(LoadStream(assemblyName, resourcePath)))
            {
                xaml = streamReader.ReadToEnd();                
            }
            return (T) XamlReader.Parse(xaml);
        }        

        #endregion

        #region byte[]


        public static byte[] LoadBytes(string assemblyName, string resourcePath)
        {
            byte[] bytes = null;
            using (Stream stream = LoadStream(assemblyName, resourcePath))
            {
                using (BinaryReader binaryReader = new BinaryReader(stream))
                {
                    bytes = new byte[stream.Length];
                    binaryReader.Read(bytes, 0, (int)stream.Length);
                }                
            }
            return bytes;
        }

        public static byte[] LoadBytes(Assembly assembly, string resourcePath)
        {
            var assemblyName = new AssemblyName(assembly.FullName).Name;
            return LoadBytes(assemblyName, resourcePath);
        }

#endregion

        #region zip

        public static string LoadFileFromZipArchive(string assemblyName, string resourcePathZip, string resourcePathFile)
        {
            StreamResourceInfo sri = Application.GetResourceStream(
                new Uri(string.Format("/{0};component/{1}", assemblyName, resourcePathZip), UriKind.Relative)
                );

            StreamResourceInfo sriZip = new StreamResourceInfo(sri.Stream, null);

            var sriFile = Application.GetResourceStream(sriZip, new Uri(resourcePathFile, UriKind.Relative));

            StreamReader streamReader = new StreamReader(sriFile.Stream);

            string content = streamReader.ReadToEnd();
            streamReader.Close();
            return content;
        }

        public static string LoadFileFromZipArchive(Assembly assembly, string resourcePathZip, string resourcePathFile)
        {
            var assemblyName = new AssemblyName(assembly.FullName).Name;
            return LoadFileFromZipArchive(assemblyName, resourcePathZip, resourcePathFile);
        }
        public static string LoadFileFromZipArchive(string resourcePathZip, string resourcePathFile)
        {
            Assembly callingAssembly = Assembly.GetCallingAssembly();
            return LoadFileFromZipArchive(callingAssembly, resourcePathZip, resourcePathFile);
        }


        #endregion

        #region resource dictionary
        static Dictionary<Tuple<string, string>, ResourceDictionary> cache = new Dictionary<Tuple<string, string>, ResourceDictionary>();

        public static ResourceDictionary GetResourceDictionary(string assemblyName, string resourcePath)
        {
            var key = new Tuple<string, string>(assemblyName, resourcePath);

            return cache.GetOrCreate(key, k => LoadXaml<ResourceDictionary>(k.Item1, k.Item2));
        }

        public static ResourceDictionary GetResourceDictionary(Assembly assembly, string resourcePath)
        {
            var assemblyName = new AssemblyName(assembly.FullName).Name;
            return GetResourceDictionary(assemblyName, resourcePath);
        }
        public static ResourceDictionary GetResourceDictionary(string resourcePath)
        {
            Assembly callingAssembly = Assembly.GetCallingAssembly();
            return GetResourceDictionary(callingAssembly, resourcePath);
        }

        #endregion
    }
}
