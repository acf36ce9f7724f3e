/*
 * Reads a byte image, exposing integer Progress with a ProgressChanged event.
 */
using System;

namespace Quint4Configurator.Model
{
    public interface INfcReader
    {
        int Progress { get; }
        event EventHandler ProgressChanged;
        byte[] Read();
    }
}
