using System.Collections.Generic;

namespace Quint4Configurator.Tools
{
    /// <summary>
    /// Where a file is read from: bundled resources or writable storage.
    /// </summary>
    public enum Location
    {
        Resources,
        Storage
    }

    public interface IFileHelper
    {
        /// <summary>
        /// Only Load takes a location; Save and GetList have none.
        /// </summary>
        string Load(Location location, string filename);
        bool Save(string filename, string content);
        IList<string> GetList();
    }

    public static class FileHelperConstants
    {
        /// <summary>
        /// File extensions for saved configurations and device descriptions.
        /// </summary>
        public const string ConfigurationFileExtension = ".psq4";
        public const string DeviceDescriptionFileExtension = ".new";
    }
}
