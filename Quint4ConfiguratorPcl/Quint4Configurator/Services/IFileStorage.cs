/*
 * String storage by file name: Load, Save returning a bool, and GetList.
 */
using System.Collections.Generic;
using Quint4Configurator.Tools;

namespace Quint4Configurator.Services
{
    public interface IFileStorage
    {
        string Load(string filename);
        bool Save(string filename, string content);
        IList<string> GetList();
    }
}
