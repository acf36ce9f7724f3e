/*
 * Holds three download server addresses; DownloadCenterService reads only DwlServer1.
 */
namespace Quint4Configurator.Model
{
    public class ServerItems
    {
        public string DwlServer1 { get; set; }

        public string DwlServer2 { get; set; }

        public string DwlServer3 { get; set; }
    }
}
