/*
 * Resolves a product datasheet URL in three steps. It fetches the download center record from the
 * given URI and checks it. It then queries the record's MetaUrl with fixed app and product
 * parameters to get product information. Finally it filters that information's assets to the
 * "dtsheet" category and picks one by language, falling back to "en". The result is DwlServer1
 * joined directly to the chosen asset's server path. All HTTP work goes through the injected
 * IHttpClient.
 */
using Quint4Configurator.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Quint4Configurator.Services
{
    public class DownloadCenterService : IDownloadCenterService
    {
        private const string DataSheetCategoryId = "dtsheet";
        private const string DefaultLanguage = "en";
        private const string UriConstantParam = "?function=meta";
        private const string ProductIdParamName = "product_id=";
        private const string AppIdParamName = "from=";
        private IHttpClient client;

        public DownloadCenterService(IHttpClient client)
        {
            this.client = client;
        }

        public async Task<DownloadCenter> GetDownloadServer(Uri downloadCenterUri)
        {
            try
            {
                DownloadCenter result = await client.GetDownloadCenter(downloadCenterUri);

                // A null ServerList causes a NullReferenceException here, and a null result does
                // the same one line earlier. The catch below turns these into
                // ServerNotFoundException too.
                if (string.IsNullOrWhiteSpace(result.MetaUrl) || string.IsNullOrWhiteSpace(result.ServerList.DwlServer1))
                {
                    throw new ServerNotFoundException("Server not found");
                }

                return result;
            }
            catch (Exception ex)
            {
                // Every failure, including the ServerNotFoundException thrown just above, is
                // wrapped again here. Callers therefore see a single exception type, with the
                // cause available as the inner exception.
                throw new ServerNotFoundException("Server not found", ex);
            }
        }

        public async Task<string> GetDataSheetPath(Uri downloadCenterUri, string
            appId, string productId, string language)
        {
            // The server lookup runs before appId and productId are checked, so blank arguments
            // still trigger this request before the ArgumentException is thrown.
            DownloadCenter downloadCenter = await GetDownloadServer(downloadCenterUri);
            // Plain concatenation with no separator added, so MetaUrl must already end where the
            // query string can begin.
            Uri uri = new Uri(downloadCenter.MetaUrl + GenerateUriParams(appId, productId));

            string url;
            ProductInformation result = await client.GetProductInformation(uri);

            var dataSheetFiles = GetDataSheetFilesList(result.AssetList);
            AssetFile datasheetFile = GetAssetFile(dataSheetFiles, language);

            // The asset path is appended to DwlServer1 verbatim; no other server in the list is
            // tried.
            url = downloadCenter.ServerList.DwlServer1 + datasheetFile.AssetServerPath;

            return url;
        }

        /// <summary>
        /// Builds "?function=meta&amp;from=A&amp;product_id=P" for appId "A" and productId "P",
        /// inserting both values verbatim. appId is checked first, so when both are blank the
        /// exception concerns appId.
        /// </summary>
        private string GenerateUriParams(string appId, string productId)
        {
            string uriParams = UriConstantParam;

            if (!string.IsNullOrWhiteSpace(appId))
            {
                uriParams += "&";
                uriParams += AppIdParamName;
                uriParams += appId;
            }
            else
            {
                throw new ArgumentException("appId");
            }

            if (!string.IsNullOrWhiteSpace(productId))
            {
                uriParams += "&";
                uriParams += ProductIdParamName;
                uriParams += productId;
            }
            else
            {
                throw new ArgumentException("productId");
            }

            return uriParams;
        }

        private List<AssetFile> GetDataSheetFilesList(List<AssetFile> assetsList)
        {
            List<AssetFile> dataSheetFilesList = new List<AssetFile>();

            foreach (AssetFile file in assetsList)
            {
                // The category comparison is exact and case-sensitive, and assetsList must not be
                // null.
                if (file.AssetCategory == DataSheetCategoryId)
                {
                    dataSheetFilesList.Add(file);
                }
            }

            return dataSheetFilesList;
        }

        /// <summary>
        /// Returns the first file whose Language equals the requested one, using an ordinal,
        /// case-sensitive match. If there is none, it returns the first "en" file, so a request for
        /// "de" against "en" and "fr" entries yields "en". An empty list, or no match in either
        /// language, throws FileNotFoundException.
        /// </summary>
        private AssetFile GetAssetFile(List<AssetFile> assetsList, string language)
        {
            AssetFile assetFile = null;

            if (assetsList.Count > 0)
            {
                foreach (AssetFile file in assetsList)
                {
                    if (file.Language == language)
                    {
                        assetFile = file;
                        break;
                    }
                }
            }

            if (assetFile == null)
            {
                language = DefaultLanguage;

                foreach (AssetFile file in assetsList)
                {
                    if (file.Language == language)
                    {
                        assetFile = file;
                        break;
                    }
                }
            }

            if (assetFile == null)
            {
                throw new System.IO.FileNotFoundException();
            }

            return assetFile;
        }
    }
}
