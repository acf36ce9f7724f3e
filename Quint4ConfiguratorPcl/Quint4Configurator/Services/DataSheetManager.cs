/*
 * Resolves the URL of a product's data sheet for a language by passing a fixed configuration URI
 * and the app id to an IDownloadCenterService. The most recent result is kept in LastDataSheetUrl.
 */
using System;
using System.Threading.Tasks;

namespace Quint4Configurator.Services
{
    public class DataSheetManager : IDataSheetManager
    {
        private const string DownloadCenterUri =
            "http://downloads.vendor.example/assets/dwl/dwl.config.json";

        private readonly string appId;
        private readonly IDownloadCenterService downloadCenter;

        public DataSheetManager(string appId, IDownloadCenterService downloadCenter)
        {
            this.appId = appId;
            this.downloadCenter = downloadCenter;
        }

        public async Task<string> GetDataSheet(string productId, string language)
        {
            // Rejects null, empty or whitespace-only product ids; language is passed on unchecked.
            if (String.IsNullOrWhiteSpace(productId)){
                throw new ArgumentNullException("Empty or null productId");
            }
            
            var dataSheetPath = downloadCenter.GetDataSheetPath(new Uri(DownloadCenterUri), appId,
                                                                productId, language);
            // The property is set only once the awaited task completes, so a faulted lookup leaves
            // the previous URL in place.
            LastDataSheetUrl = await dataSheetPath;
            return LastDataSheetUrl;
        }

        public string LastDataSheetUrl { get; private set; }
    }
}
