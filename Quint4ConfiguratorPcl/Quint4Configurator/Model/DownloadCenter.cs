/*
 * Holds the metadata URLs and server lists, plain and HTTPS, deserialized from the download
 * center.
 */
namespace Quint4Configurator.Model
{
    public class DownloadCenter
    {
        public string MetaUrl { get; set; }

        public string MetaUrlHttps { get; set; }

        public ServerItems ServerList { get; set; }

        public ServerItems serverListHttps { get; set; }
    }
}
