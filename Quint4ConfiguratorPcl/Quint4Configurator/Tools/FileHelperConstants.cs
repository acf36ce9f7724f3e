/*
 * File extensions: saved configurations use .psq4, device descriptions .new.
 */
namespace Quint4Configurator.Tools
{
    public static class FileHelperConstants
    {
        public const string ConfigurationFileExtension = ".psq4";
        public const string DeviceDescriptionFileExtension = ".new";
    }
}
