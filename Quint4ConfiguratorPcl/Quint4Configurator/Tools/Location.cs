/*
 * Where Load looks for a file: bundled resources or writable storage.
 */
namespace Quint4Configurator.Tools
{
    public enum Location
    {
        Resources,
        Storage
    }
}
