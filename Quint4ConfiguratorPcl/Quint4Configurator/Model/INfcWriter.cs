/*
 * Writes a byte image, exposing integer Progress with a ProgressChanged event.
 */
using System;

namespace Quint4Configurator.Model
{
    public interface INfcWriter
    {
        int Progress { get; }
        event EventHandler ProgressChanged;
        void Write(byte[] data);
    }
}
