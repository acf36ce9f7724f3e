/*
 * File access for the shared code: load text from a location, save text, list files.
 */
using System.Collections.Generic;

namespace Quint4Configurator.Tools
{
    public interface IFileHelper
    {
        string Load(Location location, string filename);
        bool Save(string filename, string content);
        IList<string> GetList();
    }
}
