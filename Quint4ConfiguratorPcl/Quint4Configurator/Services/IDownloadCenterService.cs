/*
 * Asynchronously resolves a DownloadCenter from a URI, or a data-sheet path using app, product and
 * language.
 */
using System.Threading.Tasks;
using Quint4Configurator.Model;

namespace Quint4Configurator.Services
{
    public interface IDownloadCenterService
    {
        Task<DownloadCenter> GetDownloadServer(System.Uri downloadCenterUri);
        Task<string> GetDataSheetPath(System.Uri downloadCenterUri, string appId, string productId, string language);
    }
}
