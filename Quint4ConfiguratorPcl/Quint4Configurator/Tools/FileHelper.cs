/*
 * Reads text either from this assembly's embedded resources or from an injected IFileStorage,
 * chosen by Location. Saves and file listings always go straight to storage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Quint4Configurator.Services;

namespace Quint4Configurator.Tools
{
    public class FileHelper : IFileHelper
    {
        private IFileStorage fileStorage;

        public FileHelper(IFileStorage fileStorage)
        {
            this.fileStorage = fileStorage;
        }

        public string Load(Location location, string filename)
        {
            string content = "";

            // Any location other than Resources is read from storage.
            if (location == Location.Resources)
                content = LoadFromResources(filename);
            else
                content = LoadFromStorage(filename);
            return content;
        }

        private string LoadFromStorage(string filename)
        {
            return fileStorage.Load(filename);
        }

        /// <summary>
        /// Picks the first manifest resource whose name ends with a dot plus the file name, so
        /// "Device_index.xml" matches a resource named "X.Y.Device_index.xml". When several names
        /// end the same way, the first in GetManifestResourceNames order is used. If nothing
        /// matches, an empty string is returned instead of null.
        /// </summary>
        private static string LoadFromResources(string filename)
        {
            string content = "";
            Assembly assembly = typeof(FileHelper).GetTypeInfo().Assembly;
            
            string[] names = assembly.GetManifestResourceNames();
            string resourcename = "";
            foreach (string name in names)
            {

                if (name.EndsWith("." + filename))
                {
                    resourcename = name;
                    break;
                }
            }
            if (resourcename.Length != 0)
            {
                using (Stream resourceStream = assembly.GetManifestResourceStream(resourcename))
                {
                    using (StreamReader stdr = new StreamReader(resourceStream))
                    {
                        content = stdr.ReadToEnd();
                    }
                }
            }

            return content;
        }

        public bool Save(string filename, string content)
        {
            return fileStorage.Save(filename, content);
        }

        public IList<string> GetList()
        {
            return fileStorage.GetList();
        }
    }
}
