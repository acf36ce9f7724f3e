using System;

namespace Quint4Configurator.Services
{
    /// <summary>
    /// Thrown when the download center gives no usable download server.
    /// </summary>
    public class ServerNotFoundException : Exception
    {
        public ServerNotFoundException(string message)
            : base(message)
        {
        }

        public ServerNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
